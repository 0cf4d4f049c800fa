/*
 * Holds the content of a pushed message: its text, subject and creation time, plus the device
 * store, number, name and address it concerns.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 推送消息内容
    /// </summary>
    public class TpushMsgModel
    {
        public string Msg { get; set; }
        /// <summary>
        /// Held as a string, so its format is whatever the code that fills it writes.
        /// </summary>
        public string CreateOn { get; set; }
        public string C_DevStoreCode { get; set; }
        public string DevNumber { get; set; }
        public string DevName { get; set; }
        public string DevAddress { get; set; }
        public string Subject { get; set; }
    }
}
