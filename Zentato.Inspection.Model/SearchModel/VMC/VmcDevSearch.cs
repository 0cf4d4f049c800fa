/*
 * Filters device-camera bindings by status, camera code and device store code, the same columns
 * the device-camera entity holds, with paging fields and a total count.
 */
namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// 设备摄像机绑定查询
    /// </summary>
    public class VmcDevSearch
    {
        public string C_Status { get; set; }
        public string C_CameraCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
