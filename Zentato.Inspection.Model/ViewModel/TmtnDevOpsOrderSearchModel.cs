/*
 * Carries three string filters plus paging fields, all as plain auto-properties. An unset filter
 * is null, and an unset PageIndex, PageSize or TotalCount is 0.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 运维工单查询条件
    /// </summary>
    public class TmtnDevOpsOrderSearchModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Status { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
