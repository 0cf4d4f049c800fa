using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevSpot
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_SpotCode { get; set; }
        public string C_DevStoreCode { get; set; }
    }
}
