/*
 * Holds one month of the twelve-month statistics: the month as a string and a decimal record
 * count.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 近12个月记录统计
    /// </summary>
    public class Record12MonthStatistics
    {
        public string SpecificMonth { get; set; }
        public decimal RecordCount { get; set; }
    }
}
