/*
 * Entity for one record at a spot, keyed by Guid. It holds status, creator and creation time, plus
 * spot name, area name, position and creator name as plain strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Record
    {
        [Key]
        public Guid C_ID { get; set; }
        /// <summary>
        /// C_SpotCode is a Guid, the same type as the TISP_Spot key C_Code.
        /// </summary>
        public Guid C_SpotCode { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 记录编号（旧版 LINQ 使用；列名另取，因为统计 SQL 的派生表同时选 C.C_Code 和 B.*）
        /// </summary>
        [Column("C_RecordNo")]
        public string C_Code { get; set; }
        public string C_SpotName { get; set; }
        public string C_RadioNumber { get; set; }
        public string C_SpotAreaName { get; set; }
        public string C_SpotPosition { get; set; }
        public string C_CreateName { get; set; }
        /// <summary>
        /// Nullable Guid, unlike the required C_CreateBy.
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
    }
}
