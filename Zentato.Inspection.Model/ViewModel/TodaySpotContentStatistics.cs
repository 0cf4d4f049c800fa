/*
 * Holds today's inspection-content tallies in four decimal buckets: normal, abnormal, confirmed
 * abnormal and recovered. Decimal can hold ratios as well as counts, and an unset bucket reads 0.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 今日巡检内容统计
    /// </summary>
    public class TodaySpotContentStatistics
    {
        public decimal Normal { get; set; }
        public decimal Abnormal { get; set; }
        public decimal ConfirmAbnormal { get; set; }
        public decimal Recovery { get; set; }
    }
}
