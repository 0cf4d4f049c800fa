/*
 * Entity keyed by the Guid C_Code, with name, license code, status and nullable sort order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Role
    {
        [Key]
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Status { get; set; }
        public int? I_Sort { get; set; }
    }
}
