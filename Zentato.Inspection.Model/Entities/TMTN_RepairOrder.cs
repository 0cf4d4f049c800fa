using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_RepairOrder
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Status { get; set; }
        public string C_DevStoreCode { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
