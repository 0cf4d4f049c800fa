/*
 * Filters box migration records by a single device box code, with paging fields and a total count.
 * The numeric fields all default to 0.
 */
namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 箱控迁移查询
    /// </summary>
    public class dev_DevBoxMigrateSearchModel
    {
        public string C_DevBoxCode { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
