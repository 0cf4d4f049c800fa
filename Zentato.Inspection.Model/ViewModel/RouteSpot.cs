/*
 * Holds a spot on a route as its Guid ID and name.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 路线的点位
    /// </summary>
    public class RouteSpot
    {
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
    }
}
