/*
 * Holds one inspection record item with its content, status, alarm level, audit fields, spot and
 * user names, and its images as a RecordImage list. TispRecordItemAlarmDetailViewModel extends it,
 * and TispRecordItemWithImageViewModel extends that.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检记录明细（含图片列表）
    /// </summary>
    public class TispRecordItemDetailViewModel
    {
        public Guid C_ID { get; set; }
        /// <summary>
        /// C_RecordCode is a string while C_ID and C_ContentCode are Guids, so comparing it with a
        /// Guid key needs a conversion.
        /// </summary>
        public string C_RecordCode { get; set; }
        public Guid C_ContentCode { get; set; }
        public string C_SpotContentCode { get; set; }
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string C_AlarmLevel { get; set; }
        public string C_Name { get; set; }
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// The last-update time and user are nullable while the creation time and creator are not,
        /// so only the update pair can be null.
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        public Guid C_CreateBy { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string SpotAreaName { get; set; }
        public string ReportUserName { get; set; }
        public string RecordUserName { get; set; }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<RecordImage> RecordImageList { get; set; }
    }
}
