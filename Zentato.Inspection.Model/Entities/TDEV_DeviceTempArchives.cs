using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DeviceTempArchives
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
