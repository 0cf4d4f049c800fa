/*
 * Holds one detail row for the weekly fire report: a Guid ID, a name and a status.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 消防周报明细行
    /// </summary>
    public class FirePreventionWeekRecordDto
    {
        public Guid G_ID { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
    }
}
