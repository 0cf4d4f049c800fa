/*
 * Filters alarm work orders by id, status, message code, push result code, store, device code and
 * name, inside a time window, with paging fields and a total count.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel.MTN
{
    /// <summary>
    /// 报警工单查询条件
    /// </summary>
    public class AlarmOrderSearchModel
    {
        public string C_ID { get; set; }
        public string C_Status { get; set; }
        public string C_MessageCode { get; set; }
        public string C_PushMsgResultCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevCode { get; set; }
        public string C_Name { get; set; }
        /// <summary>
        /// BeginTime and EndTime are nullable, so either bound can be left open by sending null.
        /// </summary>
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
