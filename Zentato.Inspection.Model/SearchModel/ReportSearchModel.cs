/*
 * Filters reports by id, store, name, group and integer type over a start and end time, with
 * paging fields and a total count.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 报告查询
    /// </summary>
    public class ReportSearchModel
    {
        public string Id { get; set; }
        public string StoreCode { get; set; }
        public string C_Name { get; set; }
        public string C_GroupName { get; set; }
        public int I_Type { get; set; }
        /// <summary>
        /// Start and End are DateTimeOffset values, so the bounds keep their UTC offset.
        /// </summary>
        public DateTimeOffset Start { get; set; }
        public DateTimeOffset End { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
