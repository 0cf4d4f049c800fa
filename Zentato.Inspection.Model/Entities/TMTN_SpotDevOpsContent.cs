/*
 * Join entity linking a Guid spot code to a Guid content code, keyed by its own Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_SpotDevOpsContent
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_SpotCode { get; set; }
        public Guid C_DevOpsContentCode { get; set; }
    }
}
