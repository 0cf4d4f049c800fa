/*
 * Entity keyed by string with name, status, push result and message codes, and creation data.
 * C_ExamineBy is a nullable Guid, so it can stay empty.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_AlarmOrder
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
        public string C_PushMsgResultCode { get; set; }
        public string C_MessageCode { get; set; }
        public Guid? C_ExamineBy { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
