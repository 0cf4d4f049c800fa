/*
 * Filters spot-to-region links by spot id or region id, with a paging flag, page index and page
 * size.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 区域点位查询
    /// </summary>
    public class TispSpotRegionSearchModel
    {
        public string SpotId { get; set; }
        public string RegionId { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
