/*
 * Entity for one item within a record, keyed by Guid. It holds content references, inspection
 * text, remark, status, creation and update fields, a Be_Delete flag and a SpaceId Guid. Two of
 * its properties read from columns whose names differ from the property names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_RecordItem
    {
        [Key]
        public Guid C_ID { get; set; }
        /// <summary>
        /// C_RecordCode is a string while C_RecordId is a Guid. TISP_Record's key is a Guid, so
        /// only C_RecordId can match it without conversion.
        /// </summary>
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
        /// 告警级别（列名另取，因为 SQL 的派生表同时选 A.* 和 B.C_AlarmLevel）
        /// </summary>
        [Column("C_ItemAlarmLevel")]
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 巡检内容名称（列名另取，因为 SQL 的派生表同时选 A.* 和 B.C_Name）
        /// </summary>
        [Column("C_ItemName")]
        public string C_Name { get; set; }
    }
}
