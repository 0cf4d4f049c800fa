/*
 * Entity keyed by string that attaches a typed entry, with status and a nullable creation time, to
 * a message code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_MessageFile
    {
        [Key]
        public string C_ID { get; set; }
        public string C_MessageCode { get; set; }
        public string C_Status { get; set; }
        public string C_Type { get; set; }
        public DateTime? D_CreateOn { get; set; }
    }
}
