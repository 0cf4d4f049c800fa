/*
 * Holds one day's values across seven numbered statuses, plus a total.
 */
namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 每日各状态统计
    /// </summary>
    public class DaysStatusStatistics
    {
        public string SpecificDay { get; set; }
        public decimal Status1 { get; set; }
        public decimal Status2 { get; set; }
        public decimal Status3 { get; set; }
        public decimal Status4 { get; set; }
        public decimal Status5 { get; set; }
        public decimal Status6 { get; set; }
        public decimal Status7 { get; set; }
        /// <summary>
        /// StatusTotal is a long while Status1 through Status7 are decimals, so the total is set on
        /// its own and is not computed here.
        /// </summary>
        public long StatusTotal { get; set; }
    }
}
