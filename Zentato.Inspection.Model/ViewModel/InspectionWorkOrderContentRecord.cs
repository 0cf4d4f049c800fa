/*
 * Holds one content line of an inspection work order: name, remark, check status and a list of
 * user names.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检工单内容记录
    /// </summary>
    public class InspectionWorkOrderContentRecord
    {
        public string Name { get; set; }
        public string Remark { get; set; }
        public string CheckStatus { get; set; }
        /// <summary>
        /// A list, so one line can name several users, and it is null until assigned.
        /// </summary>
        public List<string> UserName { get; set; }
    }
}
