/*
 * Filters large screens by status, name, store code or id, with a paging flag, page index, page
 * size and a settable total count.
 */
namespace Zentato.Inspection.Model.SearchModel.LGS
{
    /// <summary>
    /// 大屏查询
    /// </summary>
    public class LargeScreenSearch
    {
        public string C_Status { get; set; }
        public string C_Name { get; set; }
        public string C_StoreCode { get; set; }
        public string C_ID { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
