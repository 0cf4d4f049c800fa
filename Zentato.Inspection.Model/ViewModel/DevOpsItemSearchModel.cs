/*
 * Filters full-screen device records by a single device store code.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 设备全屏记录查询条件
    /// </summary>
    public class DevOpsItemSearchModel
    {
        public string C_DevStoreCode { get; set; }
    }
}
