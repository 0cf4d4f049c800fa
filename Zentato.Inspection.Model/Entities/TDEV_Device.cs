using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_Device
    {
        [Key]
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_MachineCode { get; set; }
        public string C_Status { get; set; }
    }
}
