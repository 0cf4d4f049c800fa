/*
 * Filters inspection alarm records by store, area, spot and the creating or updating user over a
 * time range, with paging.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 巡检报警记录查询
    /// </summary>
    public class TispRecordAlarmSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public string SpotId { get; set; }
        public string CreateUserId { get; set; }
        public string UpdateUserId { get; set; }
        /// <summary>
        /// Start and End are not nullable, so an unset bound arrives as DateTime.MinValue.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
