/*
 * Pairs one security item with one of its images. An item with several images needs one instance
 * per image, each with its own image id, URL and status.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 安全复查项及图片（行）
    /// </summary>
    public class TsecRecordItemWithImageViewModel : TISP_SecurityItem
    {
        public string C_ImageURL { get; set; }
        public Guid C_RecordImageId { get; set; }
        public string RecordImageStatus { get; set; }
    }
}
