
/*
 * One electronic tag entry, made of its QR code string and an integer status.
 */
namespace Zentato.Inspection.Model.SearchModel.PRD
{
    /// <summary>
    /// 电子标签
    /// </summary>
    public class epcModel
    {
        public string C_QRCode { get; set; }
        public int I_Status { get; set; }
    }
}
