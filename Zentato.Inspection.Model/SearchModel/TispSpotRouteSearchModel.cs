/*
 * Filters spots on routes by spot id, route id, store code or route name, with a paging flag, page
 * index and page size.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 路线点位查询
    /// </summary>
    public class TispSpotRouteSearchModel
    {
        public string SpotId { get; set; }
        public string RouteId { get; set; }
        public string C_StoreCode { get; set; }
        public string RouteName { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
