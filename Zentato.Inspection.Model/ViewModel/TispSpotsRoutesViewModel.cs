/*
 * Flattens one route and one of its spots into a single row. A route with n spots needs n
 * instances, each repeating the route's fields.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 路线及一个点位（一行）
    /// </summary>
    public class TispSpotsRoutesViewModel
    {
        public Guid C_RouteID { get; set; }
        public string C_RouteName { get; set; }
        public string C_RouteImageUrl { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        /// <summary>
        /// Unlike the region row shape, this row carries a store code for the spot instead of GPS
        /// and spot status.
        /// </summary>
        public string C_StoreCode { get; set; }
        public string C_UserName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
        public string C_Remark { get; set; }
    }
}
