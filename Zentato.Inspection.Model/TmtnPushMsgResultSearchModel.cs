/*
 * Filters push results by id, recipient, message type, status, content, device store, store and
 * generation type, within a time window.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 推送消息结果查询条件
    /// </summary>
    public class TmtnPushMsgResultSearchModel
    {
        public string C_ID { get; set; }
        public string C_PushMsgToCode { get; set; }
        public string C_MsgTypeCode { get; set; }
        public string C_Status { get; set; }
        public string C_Content { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_StoreCode { get; set; }
        public int? I_GenerationType { get; set; }
        public DateTime? D_Start { get; set; }
        public DateTime? D_End { get; set; }
        /// <summary>
        /// MsgTypeList and MsgStatus take several values at once and stay null unless set.
        /// </summary>
        public List<string> MsgTypeList { get; set; }
        public List<int> MsgStatus { get; set; }
    }
}
