/*
 * Adds status, operations status and name filters to the inherited record detail search criteria.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维工单查询条件
    /// </summary>
    public class TmtnDevOpsDetailSearchModel : TmtnDevOpsRecordDetailSearchModel
    {
        public string C_Status { get; set; }
        public string DevOpsStatus { get; set; }
        public string C_Name { get; set; }
    }
}
