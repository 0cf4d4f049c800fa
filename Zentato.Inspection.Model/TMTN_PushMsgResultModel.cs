/*
 * Extends the push result entity with the store code, the message type name, a nullable generation
 * type and message status, and a long IsVideo value.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 推送消息结果列表行
    /// </summary>
    public class TMTN_PushMsgResultModel : TMTN_PushMsgResult
    {
        public string C_StoreCode { get; set; }
        public string C_MsgTypeName { get; set; }
        public int? I_GenerationType { get; set; }
        public int? I_MsgStatus { get; set; }
        public long IsVideo { get; set; }
    }
}
