/*
 * Holds one day's normal, abnormal and total counts for three kinds of record: operations, repair
 * orders and ISP. All nine counts are longs.
 */
namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 运维,维修,巡店每日统计
    /// </summary>
    public class DevOpsRepairISPDaysStatistics
    {
        public string SpecificDay { get; set; }
        public long DevOpsNormal { get; set; }
        public long DevOpsAbnormal { get; set; }
        /// <summary>
        /// Each total is a separate field and is not derived from its normal and abnormal pair, so
        /// all three fields of a kind must be set.
        /// </summary>
        public long DevOpsTotal { get; set; }
        public long RepairOrderNormal { get; set; }
        public long RepairOrderAbnormal { get; set; }
        public long RepairOrderTotal { get; set; }
        public long ISPNormal { get; set; }
        public long ISPAbnormal { get; set; }
        public long ISPTotal { get; set; }
    }
}
