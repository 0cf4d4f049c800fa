/*
 * Extends TMTN_AlarmOrder for list rows with the message content and type code, the device store
 * code, the device name and the store code. It also adds the examiner and creator names.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.MTN
{
    /// <summary>
    /// 报警工单列表行
    /// </summary>
    public class AlarmOrderViewModel : TMTN_AlarmOrder
    {
        public string C_Content { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_MsgTypeCode { get; set; }
        public string C_DevName { get; set; }
        public string C_StoreCode { get; set; }
        public string C_ExamineName { get; set; }
        public string C_CreateName { get; set; }
    }
}
