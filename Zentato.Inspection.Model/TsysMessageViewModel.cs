/*
 * Extends the TSYS_Message entity with store code, device name, two URLs and the message type
 * name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 消息
    /// </summary>
    public class TsysMessageViewModel : TSYS_Message
    {
        public string C_StoreCode { get; set; }
        public string C_DevName { get; set; }
        public string C_Url { get; set; }
        public string C_StaticUrl { get; set; }
        public string C_MsgTypeName { get; set; }
        /// <summary>
        /// Typed as a long rather than a bool, so it holds whatever number is assigned.
        /// </summary>
        public long IsVideo { get; set; }
    }
}
