/*
 * Join entity linking a string license type code, the same type as the TSYS_LicenseType key, to a
 * string privilege code; keyed by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_LicenseTypePriv
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_LicenseTypeCode { get; set; }
        public string C_PrivilegeCode { get; set; }
    }
}
