/*
 * Filters inspection records by device store, store, spot, user and area codes over a time range,
 * with paging fields and a total count.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 巡检记录查询
    /// </summary>
    public class TispRecordSearchModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_SpotID { get; set; }
        public string C_UserID { get; set; }
        public string C_AreaCode { get; set; }
        /// <summary>
        /// These bounds are plain DateTime values, unlike the nullable ones in the alarm-order
        /// filter, so an unset bound is DateTime.MinValue.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
