using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_Device
    {
        [Key]
        public string C_Code { get; set; }
    }
}
