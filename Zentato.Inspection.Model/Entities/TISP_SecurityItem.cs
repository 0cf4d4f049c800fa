using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SecurityItem
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_Status { get; set; }
    }
}
