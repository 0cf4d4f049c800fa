/*
 * Flattens one region and one of its spots into a single row. A region with n spots needs n
 * instances, and each one repeats the region's name, image, user, date, status and remark.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 区域及一个点位（一行）
    /// </summary>
    public class TispSpotsRegionsViewModel
    {
        public Guid C_RegionID { get; set; }
        public string C_RegionName { get; set; }
        public string C_RegionImageUrl { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_SpotGPS { get; set; }
        public string C_SpotStatus { get; set; }
        public string C_UserName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
        public string C_Remark { get; set; }
    }
}
