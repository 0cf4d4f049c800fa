/*
 * Filters a message attachment query by status, ID and message code, with paging fields.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 消息附件查询
    /// </summary>
    public class TsysMessageFileSearchModel
    {
        public string C_Status { get; set; }
        public string C_ID { get; set; }
        public string C_MessageCode { get; set; }
        /// <summary>
        /// TotalCount sits beside the filter inputs as a settable field and defaults to 0.
        /// </summary>
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
