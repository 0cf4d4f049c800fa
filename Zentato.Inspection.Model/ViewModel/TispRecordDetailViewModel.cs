/*
 * Extends TISP_Record with GPS, name, number, position, QR code, remark and image URL fields. It
 * also adds the names of the creator and the last updater.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检记录详情
    /// </summary>
    public class TispRecordDetailViewModel : TISP_Record
    {
        public string C_GPS { get; set; }
        public string C_Name { get; set; }
        public string C_Number { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_CreateByName { get; set; }
        public string C_LastUpdatedByName { get; set; }
    }
}
