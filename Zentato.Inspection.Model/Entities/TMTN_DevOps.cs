/*
 * Entity keyed by string for a named item at a Guid spot, with status, creator and times. One
 * property is excluded by [NotMapped], so saving never writes it and it is null on instances
 * loaded from this table alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_DevOps
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Status { get; set; }
        public Guid C_SpotCode { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Name { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 设备编码（查询时由 TDEV_DevSpot 带出，非本表字段）
        /// </summary>
        [NotMapped]
        public string C_DevStoreCode { get; set; }
    }
}
