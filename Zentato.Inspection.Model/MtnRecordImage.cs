/*
 * Holds one record image's id, URL, status and name as strings; it is the element type of the
 * image list in the record-with-images view model.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维记录图片
    /// </summary>
    public class MtnRecordImage
    {
        public string C_RecordImageId { get; set; }
        public string C_ImageURL { get; set; }
        public string RecordImageStatus { get; set; }
        public string RecordImageName { get; set; }
    }
}
