/*
 * Extends the product view model with one device data reading and one device alert. Each is held
 * as a config name, a value and a time, together with the device name and machine code.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 产品及当天设备数据、报警
    /// </summary>
    public class TprdProductWithDataViewModel : TprdProductViewModel
    {
        public string DevDataConfigName { get; set; }
        public string DevDataValue { get; set; }
        /// <summary>
        /// Nullable, so an absent reading time stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? DevDataTime { get; set; }
        public string DevName { get; set; }
        public string DevMachineCode { get; set; }
        public string DevAlertConfigName { get; set; }
        public string DevAlertValue { get; set; }
        public DateTime? DevAlertTime { get; set; }
    }
}
