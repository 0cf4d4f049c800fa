/*
 * Extends the device spot entity with the spot's display name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备点位（含点位名称）
    /// </summary>
    public class TdevDevSpotViewModel : TDEV_DevSpot
    {
        public string C_SpotName { get; set; }
    }
}
