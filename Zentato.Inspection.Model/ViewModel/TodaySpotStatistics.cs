/*
 * Holds today's spot tally split into normal and abnormal, both decimal and 0 when unset.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 今日点位巡检统计
    /// </summary>
    public class TodaySpotStatistics
    {
        public decimal Normal { get; set; }
        public decimal Abnormal { get; set; }
    }
}
