
/*
 * Holds one device row for an area: its code, name and machine code, with status kept both as an
 * int and as a string.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 区域设备
    /// </summary>
    public class TprdDeviceByAreaViewModel
    {
        public string DeviceCode { get; set; }
        /// <summary>
        /// Defaults to 0 when unset, since it is a non-nullable int.
        /// </summary>
        public int I_Status { get; set; }
        public string DeviceName { get; set; }
        public string DeviceMachineCode { get; set; }
        public string DeviceStatus { get; set; }
    }
}
