/*
 * Filters a message query by status, ID, generation type, type code, push-target code, store,
 * device and content text. It also takes an optional time range, lists of statuses and types, and
 * paging fields.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 消息查询
    /// </summary>
    public class TsysMessageSearchModel
    {
        public string C_Status { get; set; }
        public string C_ID { get; set; }
        /// <summary>
        /// Nullable, so an unset generation type is null and stays distinct from 0.
        /// </summary>
        public int? I_GenerationType { get; set; }
        public string C_MsgTypeCode { get; set; }
        public string C_PushMsgToCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevCode { get; set; }
        public string C_Content { get; set; }
        /// <summary>
        /// Both ends of the range are nullable, so either one or both may be left null.
        /// </summary>
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// MsgStatus and MsgTypeList default to null, not to empty lists.
        /// </summary>
        public List<int> MsgStatus { get; set; }
        public List<string> MsgTypeList { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
