/*
 * Entity keyed by its string C_Code, with a name, status and nullable sort order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_LicenseType
    {
        [Key]
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
        public int? I_Sort { get; set; }
    }
}
