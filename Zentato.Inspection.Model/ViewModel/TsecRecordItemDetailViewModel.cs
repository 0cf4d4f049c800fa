/*
 * Extends the TISP_SecurityItem entity with its record id, the inspection time, the creator's and
 * inspector's names, and the inspection content, remark and status. It also adds the spot's name,
 * image and number.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 安全复查记录
    /// </summary>
    public class TsecRecordItemDetailViewModel : TISP_SecurityItem
    {
        public Guid RecordId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime InspectionTime { get; set; }
        public string SecurityCreateByName { get; set; }
        public string InspectionUserName { get; set; }
        public string InspectionContent { get; set; }
        public string InspectionRemark { get; set; }
        public string InspectionStatus { get; set; }
        public string SpotName { get; set; }
        public string SpotImage { get; set; }
        public string SpotNumber { get; set; }
    }
}
