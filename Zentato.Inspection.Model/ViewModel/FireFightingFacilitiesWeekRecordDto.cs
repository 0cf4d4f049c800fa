/*
 * Holds one detail row for the fire-facility report, with patrol item, name, status, number,
 * inspection content and remark. FireFightingFacilitiesWeekRecordViewModel groups
 * FireFightingFacilitiesItem entries by patrol item.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 消防设施报表明细行
    /// </summary>
    public class FireFightingFacilitiesWeekRecordDto
    {
        public Guid G_ID { get; set; }
        public string C_PatrolItem { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
        public string C_Number { get; set; }
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
    }
}
