/*
 * Holds one device's reading at a spot: map position, config name, value, time, device name and
 * machine code. AllSpotRecordWithDevViewModel holds a sequence of these.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位上设备的当日数据
    /// </summary>
    public class ProductDev
    {
        public decimal? ProductMapX { get; set; }
        public decimal? ProductMapY { get; set; }
        public string DevDataConfigName { get; set; }
        public string DevDataValue { get; set; }
        /// <summary>
        /// Non-nullable, unlike the map coordinates, so an unset time reads as DateTime.MinValue.
        /// </summary>
        public DateTime DevDataTime { get; set; }
        public string DevName { get; set; }
        public string DevMachineCode { get; set; }
    }
}
