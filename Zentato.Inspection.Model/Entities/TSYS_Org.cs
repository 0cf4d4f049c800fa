using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Org
    {
        [Key]
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_LName { get; set; }
        public string C_Type { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Status { get; set; }
    }
}
