/*
 * Flattens an alarm detail item into one row per image. It adds the record ID and the image's ID,
 * URL, status and delete flag.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检记录明细（每张图片一行）
    /// </summary>
    public class TispRecordItemWithImageViewModel : TispRecordItemAlarmDetailViewModel
    {
        public Guid C_RecordId { get; set; }
        /// <summary>
        /// Nullable, as are the image status fields after it, so a row without an image can leave
        /// them null.
        /// </summary>
        public Guid? C_RecordImageId { get; set; }
        public string C_ImageURL { get; set; }
        public string RecordImageStatus { get; set; }
        public bool? Be_Delete { get; set; }
    }
}
