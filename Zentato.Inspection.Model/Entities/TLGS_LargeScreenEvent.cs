/*
 * Entity keyed by string for a named event tied to C_ControlCode, C_DevStoreCode and C_BoxCode,
 * with a type, status and creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TLGS_LargeScreenEvent
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_ControlCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_BoxCode { get; set; }
        public string C_Type { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
