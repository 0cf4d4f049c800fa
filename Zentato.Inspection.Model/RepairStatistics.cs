/*
 * Holds one decimal count per work-order status; any status left unset stays at zero.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 工单状态统计
    /// </summary>
    public class RepairStatistics
    {
        public decimal Approval { get; set; }
        public decimal Confirm { get; set; }
        public decimal RepairOn { get; set; }
        public decimal Complete { get; set; }
        public decimal Cancel { get; set; }
        public decimal RepairRework { get; set; }
        public decimal RepairCompleted { get; set; }
    }
}
