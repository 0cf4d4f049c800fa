/*
 * Entity keyed by string that holds a named URL with status for a Guid record code and a Guid
 * content code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_DevOpsRecordApp
    {
        [Key]
        public string C_ID { get; set; }
        public Guid C_DevOpsRecordCode { get; set; }
        public Guid C_DevOpsContentCode { get; set; }
        public string C_Url { get; set; }
        public string C_Status { get; set; }
        public string C_Name { get; set; }
    }
}
