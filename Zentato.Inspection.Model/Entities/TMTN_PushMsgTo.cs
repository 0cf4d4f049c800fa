/*
 * Entity keyed by string pairing C_DevStoreCode, a push person code, a message type code and a
 * push type code, all strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_PushMsgTo
    {
        [Key]
        public string C_ID { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_PushPersonCode { get; set; }
        public string C_MsgTypeCode { get; set; }
        public string C_PushTypeCode { get; set; }
    }
}
