/*
 * Extends the operations record list row with the operation's name and status and four template
 * codes: operations, plan, repair and run.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维工单列表行
    /// </summary>
    public class TmtnDevOpsDetailViewModel : TmtnDevOpsRecordDetailViewModel
    {
        public string DevOpsName { get; set; }
        public string DevOpsStatus { get; set; }
        public string C_OpsTempCode { get; set; }
        public string C_PlanTempCode { get; set; }
        public string C_RepairTempCode { get; set; }
        public string C_RunTempCode { get; set; }
    }
}
