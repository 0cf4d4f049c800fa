/*
 * Holds a security item's content, remark, status and audit fields with all its images in
 * RecordImageList. It is the grouped form of the one-row-per-image shape.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 安全复查项及其图片
    /// </summary>
    public class TsecRecordItemWithImagesViewModel
    {
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// The update fields are nullable, unlike the create fields, so "not updated" can be stored
        /// as null instead of a default value.
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// Stays null until the filling code assigns it.
        /// </summary>
        public List<RecordImage> RecordImageList { get; set; }
    }
}
