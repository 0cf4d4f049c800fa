/*
 * Filters spot status by store, device store and area codes, plus a paging flag, page index and
 * page size; unset ints are 0 and the flag is false.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 门店点位状态查询
    /// </summary>
    public class AllSpotRecordSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
