/*
 * Holds one weekly fire report row. It shares G_ID and C_Name with the Dto, but carries check
 * situation and result in place of status.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 消防周报
    /// </summary>
    public class FirePreventionWeekRecordViewModel
    {
        public Guid G_ID { get; set; }
        public string CheckSituation { get; set; }
        public string C_Name { get; set; }
        public string Result { get; set; }
    }
}
