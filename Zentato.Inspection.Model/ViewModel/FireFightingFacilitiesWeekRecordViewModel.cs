/*
 * Groups a sequence of FireFightingFacilitiesItem entries under one patrol item.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 消防设施报表（按巡查项）
    /// </summary>
    public class FireFightingFacilitiesWeekRecordViewModel
    {
        public string C_PatrolItem { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public IEnumerable<FireFightingFacilitiesItem> FireFightingFacilitiesItem { get; set; }
    }
}
