/*
 * Filters safety review records over a time range by inspection user, review user, store and area,
 * with paging fields and a total count slot.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 安全复查记录查询
    /// </summary>
    public class TsecRecordItemsSearchModel
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string IspUserId { get; set; }
        public string SecUserId { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
