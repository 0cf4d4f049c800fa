/*
 * Holds one operations record item with its reporter, alarm level and solid-waste detail, and
 * gathers its images into a list.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维记录项及图片列表
    /// </summary>
    public class TmtnDevOpsRecordDetailWithImageViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_SpotDevOpsContentCode { get; set; }
        public string DevOpsName { get; set; }
        public string C_Record { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string C_AlarmLevel { get; set; }
        public string C_Name { get; set; }
        public string ReportUserName { get; set; }
        public SolidWaste DevOpsRecordSolidWaste { get; set; }
        /// <summary>
        /// The list elements hold the same four image fields that the flat record-with-image view
        /// model carries one at a time.
        /// </summary>
        public List<MtnRecordImage> RecordImageList { get; set; }
    }
}
