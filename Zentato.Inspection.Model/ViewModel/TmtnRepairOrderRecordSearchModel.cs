/*
 * Criteria for searching repair orders: string filters for spot, user, area, store, device store,
 * status, order code and name, plus a Start–End range and paging fields.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 维修单查询条件
    /// </summary>
    public class TmtnRepairOrderRecordSearchModel
    {
        /// <summary>
        /// Spot and user ids arrive as strings rather than Guid, so they can be null, empty or not
        /// parseable as a Guid.
        /// </summary>
        public string C_SpotID { get; set; }
        public string C_UserID { get; set; }
        public string C_AreaCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Status { get; set; }
        public string C_RepairOrderCode { get; set; }
        public string C_Name { get; set; }
        /// <summary>
        /// Start and End are non-nullable DateTime, so an unset range arrives as DateTime.MinValue
        /// for both. Filtering code can tell it from an explicit range only by that value.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
