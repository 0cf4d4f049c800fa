/*
 * Entity keyed by Guid for one record under a string C_DevOpsCode and a Guid content code. It
 * holds record text, remark, status and a C_SolidWaste string with creator and creation time.
 * C_DevOpsCode has the same type as TMTN_DevOps' string key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_DevOpsRecord
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_DevOpsCode { get; set; }
        public Guid C_SpotDevOpsContentCode { get; set; }
        public string C_Record { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string C_SolidWaste { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid C_CreateBy { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
    }
}
