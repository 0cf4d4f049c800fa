using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevStoreDoc
    {
        [Key]
        public string C_ID { get; set; }
    }
}
