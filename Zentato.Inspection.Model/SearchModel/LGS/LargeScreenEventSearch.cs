/*
 * Filters large screen events by status, name, control code, device store code, box code, type or
 * id, with a paging flag, page index, page size and a total count slot.
 */
namespace Zentato.Inspection.Model.SearchModel.LGS
{
    /// <summary>
    /// 大屏事件查询
    /// </summary>
    public class LargeScreenEventSearch
    {
        public string C_Status { get; set; }
        public string C_Name { get; set; }
        public string C_ControlCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_BoxCode { get; set; }
        public string C_Type { get; set; }
        public string C_ID { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
