/*
 * Holds the same spot and latest-record fields as AllSpotRecordViewModel, but the device data is a
 * ProductDev sequence. A spot with several readings is therefore one object rather than one row
 * per reading.
 */
using System;
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及其最新巡检记录、运维状态、设备数据列表
    /// </summary>
    public class AllSpotRecordWithDevViewModel : TISP_Spot
    {
        public Guid RecordCode { get; set; }
        public DateTime RecordDateTime { get; set; }
        public string RecordStatus { get; set; }
        public string RecordUserName { get; set; }
        public string DevOspStatus { get; set; }
        /// <summary>
        /// Null until assigned, and typed as IEnumerable, so callers can only enumerate it.
        /// </summary>
        public IEnumerable<ProductDev> ProductDevs { get; set; }
    }
}
