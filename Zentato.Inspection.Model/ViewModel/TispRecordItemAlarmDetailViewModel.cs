/*
 * Adds spot position, store code, QR code, reporter mobile and security status to
 * TispRecordItemDetailViewModel. TispRecordItemWithImageViewModel extends it in turn.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检报警明细
    /// </summary>
    public class TispRecordItemAlarmDetailViewModel : TispRecordItemDetailViewModel
    {
        public string SpotPosition { get; set; }
        public string C_StoreCode { get; set; }
        public string C_QRCode { get; set; }
        public string ReportUserMobile { get; set; }
        public string SecurityStatus { get; set; }
    }
}
