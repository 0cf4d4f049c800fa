/*
 * Filters spot-to-inspector links by spot id or user id, with a paging flag, page index and page
 * size.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 点位巡检员查询
    /// </summary>
    public class TispSpotUserSearchModel
    {
        public string SpotId { get; set; }
        public string UserId { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
