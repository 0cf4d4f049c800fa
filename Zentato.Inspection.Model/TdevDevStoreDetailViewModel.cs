/*
 * Gives a flat device detail for a scanned code, merging device, template and spot fields into one
 * object.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 扫码查询的设备详情（设备 + 设备模板 + 点位）
    /// </summary>
    public class TdevDevStoreDetailViewModel
    {
        public string C_ID { get; set; }
        public string C_GPS { get; set; }
        public string C_Name { get; set; }
        public string C_Category { get; set; }
        public string DevStoreName { get; set; }
        public string DevStoreNumberCode { get; set; }
        public string DevStoreRemark { get; set; }
        public string DevStoreStatus { get; set; }
        public string DevStoreUrl { get; set; }
        /// <summary>
        /// SpotID is a non-nullable Guid, so an unset spot reads as Guid.Empty.
        /// </summary>
        public Guid SpotID { get; set; }
    }
}
