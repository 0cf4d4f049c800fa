using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 记录图片
    /// </summary>
    public class RecordImage
    {
        public Guid C_RecordImageId { get; set; }
        public string C_ImageURL { get; set; }
        public string RecordImageStatus { get; set; }
    }
}
