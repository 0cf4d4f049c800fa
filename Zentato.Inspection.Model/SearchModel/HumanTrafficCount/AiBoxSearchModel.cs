/*
 * Filters AI boxes by status, store code and name, with paging fields.
 */
namespace Zentato.Inspection.Model.SearchModel.HumanTrafficCount
{
    /// <summary>
    /// AI盒子查询
    /// </summary>
    public class AiBoxSearchModel
    {
        /// <summary>
        /// CStatus is a nullable int, so null means no status was given, unlike a status of 0.
        /// </summary>
        public int? CStatus { get; set; }
        public string CStoreCode { get; set; }
        public string Name { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
