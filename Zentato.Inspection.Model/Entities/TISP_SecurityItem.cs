/*
 * Entity for one item under a Guid C_RecordItemCode, storing status, content text and remark. The
 * creator and creation time are required, while the last-updated pair is nullable.
 */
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
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
    }
}
