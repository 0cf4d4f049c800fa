/*
 * Extends the monitored device spot entity with the id and name of its box.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 监控设备（含箱控）
    /// </summary>
    public class TDEV_WebScadaDevSpotEndity : TDEV_WebScadaDevSpot
    {
        public string C_BoxID { get; set; }
        public string C_BoxName { get; set; }
    }
}
