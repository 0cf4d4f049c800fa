/*
 * Holds on/off dates and durations as preformatted strings, so callers receive text rather than
 * DateTime or TimeSpan values.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备开启关闭运行时间（天.时.分）
    /// </summary>
    public class DevAlarmCount
    {
        public string FiratOnDate { get; set; }
        public string LastOffDate { get; set; }
        public string nowTime { get; set; }
        public string TotalTime { get; set; }
        public string nowSpotTime { get; set; }
        public string TotalSpotTime { get; set; }
    }
}
