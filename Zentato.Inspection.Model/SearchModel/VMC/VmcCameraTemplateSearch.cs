/*
 * Filters camera templates by status, name or id, with a paging flag, page index, page size and a
 * total count slot.
 */
namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// 摄像机模板查询
    /// </summary>
    public class VmcCameraTemplateSearch
    {
        public string C_Status { get; set; }
        public string C_Name { get; set; }
        public string C_ID { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
