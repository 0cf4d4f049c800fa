/*
 * Holds a spot in a region as a Guid ID, plus a name, a GPS string and a status string.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 区域的点位
    /// </summary>
    public class RegionSpot
    {
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_SpotGPS { get; set; }
        public string C_SpotStatus { get; set; }
    }
}
