/*
 * Filters instruction sets by name, protocol, box code, status or id, and by command code, with
 * paging fields and a total count.
 */
namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// 指令集查询
    /// </summary>
    public class DevInstructionSearchModel
    {
        public string C_Name { get; set; }
        public string C_Protocol { get; set; }
        public string C_BoxCode { get; set; }
        public string C_Status { get; set; }
        public string C_ID { get; set; }
        /// <summary>
        /// CmdCode lacks the C_ prefix its siblings use, so bind it by that exact name.
        /// </summary>
        public string CmdCode { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
