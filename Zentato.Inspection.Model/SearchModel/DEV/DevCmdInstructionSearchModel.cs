/*
 * Filters command-to-instruction links by command code and name, instruction and instruction name,
 * or id, with paging inputs.
 */
namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// 指令关系查询
    /// </summary>
    public class DevCmdInstructionSearchModel
    {
        public string C_CmdCode { get; set; }
        public string C_CmdName { get; set; }
        public string C_Instruction { get; set; }
        public string C_InstructionName { get; set; }
        public string C_ID { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// TotalCount sits beside the criteria and is settable, so the same object can carry a
        /// match count with the page.
        /// </summary>
        public int TotalCount { get; set; }
    }
}
