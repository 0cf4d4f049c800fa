/*
 * Holds one day of the thirty-day statistics: Normal and Abnormal as decimals, and Total as a long
 * that is set separately from them.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 近30天巡检记录统计
    /// </summary>
    public class TispRecord30DaysStatistics
    {
        public string SpecificDay { get; set; }
        public decimal Normal { get; set; }
        public decimal Abnormal { get; set; }
        public long Total { get; set; }
    }
}
