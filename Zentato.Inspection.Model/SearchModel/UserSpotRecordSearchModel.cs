/*
 * Filters one inspector's records by Guid user id and store code, with a paging flag, page index
 * and page size.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 巡检员当日巡检记录查询
    /// </summary>
    public class UserSpotRecordSearchModel
    {
        public Guid userId { get; set; }
        public string C_StoreCode { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
