using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevStore
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_NumberCode { get; set; }
        public string C_Status { get; set; }
    }
}
