/*
 * Holds one region's header fields with its spots nested in a list. It is the grouped counterpart
 * of the one-row-per-spot region shape.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 区域及其点位列表
    /// </summary>
    public class TispSpotsRegionViewModel
    {
        public Guid C_RegionID { get; set; }
        public string C_RegionName { get; set; }
        public string C_RegionImageUrl { get; set; }
        public string C_UserName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until the filling code assigns it. Check it for
        /// null before iterating.
        /// </summary>
        public List<RegionSpot> RegionSpotList { get; set; }
    }
}
