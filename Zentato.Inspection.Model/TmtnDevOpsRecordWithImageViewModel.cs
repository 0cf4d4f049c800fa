/*
 * A flat row that pairs an operations record with one image's id, URL, status and name, plus the
 * operation name, the alarm level and the reporter's name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维记录项及图片（查询行）
    /// </summary>
    public class TmtnDevOpsRecordWithImageViewModel : TMTN_DevOpsRecord
    {
        public string DevOpsName { get; set; }
        public string C_AlarmLevel { get; set; }
        public string C_Name { get; set; }
        public string C_RecordImageId { get; set; }
        public string C_ImageURL { get; set; }
        public string RecordImageStatus { get; set; }
        public string RecordImageName { get; set; }
        public string ReportUserName { get; set; }
    }
}
