/*
 * Flattens a spot into a single row with its latest inspection record, operations status, map
 * position and one device data reading. AllSpotRecordWithDevViewModel keeps the same record fields
 * but groups the device readings into a ProductDev list, whose members match the device fields
 * here.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及其最新巡检记录、运维状态、设备数据（一行）
    /// </summary>
    public class AllSpotRecordViewModel : TISP_Spot
    {
        public Guid RecordCode { get; set; }
        public DateTime RecordDateTime { get; set; }
        public string RecordStatus { get; set; }
        public string RecordUserName { get; set; }
        public string DevOspStatus { get; set; }
        /// <summary>
        /// The map coordinates are nullable decimals, so a spot without a position can leave them
        /// null.
        /// </summary>
        public decimal? ProductMapX { get; set; }
        public decimal? ProductMapY { get; set; }
        public string DevDataConfigName { get; set; }
        public string DevDataValue { get; set; }
        /// <summary>
        /// Non-nullable, unlike ProductMapX and ProductMapY, so an unset value reads as
        /// DateTime.MinValue instead of null.
        /// </summary>
        public DateTime DevDataTime { get; set; }
        public string DevName { get; set; }
        public string DevMachineCode { get; set; }
    }
}
