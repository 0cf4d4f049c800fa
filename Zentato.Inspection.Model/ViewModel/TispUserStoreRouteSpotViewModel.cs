/*
 * Groups a user's spots in one store under that store's code and name. SpotUserList stays null
 * unless the filling code assigns it.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检员在一个门店的点位
    /// </summary>
    public class TispUserStoreRouteSpotViewModel
    {
        public string StoreCode { get; set; }
        public string StoreName { get; set; }
        public List<SimSpot> SpotUserList { get; set; }
    }
}
