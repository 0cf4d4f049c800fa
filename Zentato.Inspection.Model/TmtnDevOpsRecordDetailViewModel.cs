/*
 * Extends the operations record entity with fields for display, covering device, location, QR
 * code, image and the names of the creating and updating users.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维记录列表行
    /// </summary>
    public class TmtnDevOpsRecordDetailViewModel : TMTN_DevOpsRecord
    {
        /// <summary>
        /// Device store code, name, number code and GPS describe the device the record refers to.
        /// </summary>
        public string C_DevStoreCode { get; set; }
        public string DevStoreName { get; set; }
        public string DevStoreNumberCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Name { get; set; }
        public string C_Number { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_CreateByName { get; set; }
        public string C_LastUpdatedByName { get; set; }
    }
}
