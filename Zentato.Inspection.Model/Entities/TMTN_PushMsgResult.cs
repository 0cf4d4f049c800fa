/*
 * Entity keyed by string that records content and status for a message code, push-to code, message
 * type and C_DevStoreCode, with creation time. C_PushMsgToCode has the type of TMTN_PushMsgTo's
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_PushMsgResult
    {
        [Key]
        public string C_ID { get; set; }
        public string C_MessageCode { get; set; }
        public string C_PushMsgToCode { get; set; }
        public string C_MsgTypeCode { get; set; }
        public string C_Content { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
