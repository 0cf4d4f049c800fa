using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_RecordItem
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_RecordCode { get; set; }
        public Guid C_ContentCode { get; set; }
        public string C_SpotContentCode { get; set; }
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public Guid C_RecordId { get; set; }
        public bool Be_Delete { get; set; }
        public Guid SpaceId { get; set; }
        public string C_CreateName { get; set; }
        /// <summary>
        /// 告警级别（不是本表的列：SQL 由 TISP_Content 取）
        /// </summary>
        [NotMapped]
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 巡检内容名称（不是本表的列：SQL 由 TISP_Content 取）
        /// </summary>
        [NotMapped]
        public string C_Name { get; set; }
    }
}
