/*
 * Entity keyed by string for a named control under a C_LargeScreenCode, with a type, status and
 * creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TLGS_LargeScreenControl
    {
        [Key]
        public string C_ID { get; set; }
        public string C_ControlName { get; set; }
        public string C_LargeScreenCode { get; set; }
        public string C_Type { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
