/*
 * Groups InspectionWorkOrderContentRecord lines under one patrol item with its remark.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检工单（按巡查项）
    /// </summary>
    public class InspectionWorkOrderModel
    {
        public string PatrolItem { get; set; }
        public string Remark { get; set; }
        public List<InspectionWorkOrderContentRecord> ContentRecordList { get; set; }
    }
}
