
/*
 * Carries the store code and area code that filter a device-by-area query.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 区域设备查询
    /// </summary>
    public class TprdDeviceByAreaSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
    }
}
