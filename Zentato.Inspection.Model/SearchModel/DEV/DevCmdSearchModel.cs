/*
 * Filters device commands by name, type, organization code, status or id, with a paging flag, page
 * index, page size and a total count slot.
 */
namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// 设备指令查询
    /// </summary>
    public class DevCmdSearchModel
    {
        public string C_Name { get; set; }
        public string C_Type { get; set; }
        public string C_OrgCode { get; set; }
        public string C_Status { get; set; }
        public string C_ID { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
