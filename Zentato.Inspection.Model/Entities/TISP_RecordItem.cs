using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_RecordItem
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_RecordCode { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
