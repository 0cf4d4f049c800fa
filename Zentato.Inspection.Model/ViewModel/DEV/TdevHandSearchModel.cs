/*
 * Filters a handheld terminal query by status, name, organization, store and ID, with paging
 * fields and a total count.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 手持终端查询
    /// </summary>
    public class TdevHandSearchModel
    {
        public string C_Status { get; set; }
        public string C_Name { get; set; }
        public string C_OrgCode { get; set; }
        public string C_StoreCode { get; set; }
        /// <summary>
        /// A non-nullable Guid, unlike the string filters beside it, so it can never be null.
        /// </summary>
        public Guid C_ID { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
