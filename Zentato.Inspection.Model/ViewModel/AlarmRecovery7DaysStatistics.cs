/*
 * Holds one day of the seven-day statistics: the day as a string, with alarm and recovery values
 * held as decimals.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 近7天报警与恢复统计
    /// </summary>
    public class AlarmRecovery7DaysStatistics
    {
        public string SpecificDay { get; set; }
        public decimal Alarm { get; set; }
        public decimal Recovery { get; set; }
    }
}
