/*
 * Entity keyed by string for a named order on C_DevStoreCode, with status and creation data. The
 * last-updated time and user are nullable, so either may be null.
 */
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
        public string C_Name { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public Guid C_CreateBy { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
    }
}
