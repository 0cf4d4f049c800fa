/*
 * Entity recording which Guid C_CreateBy acted on an alarm order code and when, keyed by string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_AlarmHandleRecord
    {
        [Key]
        public string C_ID { get; set; }
        public string C_AlarmOrderCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
