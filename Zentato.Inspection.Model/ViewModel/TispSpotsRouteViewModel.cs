/*
 * Holds one route's header fields with its spots nested in a list. It is the grouped counterpart
 * of the one-row-per-spot route shape.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 路线及其点位列表
    /// </summary>
    public class TispSpotsRouteViewModel
    {
        public Guid C_RouteID { get; set; }
        public string C_RouteName { get; set; }
        public string C_RouteImageUrl { get; set; }
        public string C_UserName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until the filling code assigns it. Check it for
        /// null before iterating.
        /// </summary>
        public List<RouteSpot> RouteSpotList { get; set; }
    }
}
