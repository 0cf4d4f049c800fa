/*
 * For one device and user code, lists the message types the user receives and the push methods
 * used.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 用户的消息接收类型及推送方式
    /// </summary>
    public class TmtnUserPushMsgToViewModel
    {
        public string DevStoreCode { get; set; }
        public string UserCode { get; set; }
        public List<string> MsgTypeList { get; set; }
        public List<string> PushTypeList { get; set; }
    }
}
