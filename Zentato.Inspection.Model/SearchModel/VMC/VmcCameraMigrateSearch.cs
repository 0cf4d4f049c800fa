/*
 * Filters camera migration notices by name or camera code, with paging fields and a total count
 * slot.
 */
namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// 摄像机迁移通知单查询
    /// </summary>
    public class VmcCameraMigrateSearch
    {
        public string C_Name { get; set; }
        public string C_CameraCode { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
