/*
 * One row of a grouped count: a status string and how many items share it, as a long.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备各状态数量
    /// </summary>
    public class DevStoreStatusGroup
    {
        public string status { get; set; }
        public long cut { get; set; }
    }
}
