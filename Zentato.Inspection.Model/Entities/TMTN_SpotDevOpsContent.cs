using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_SpotDevOpsContent
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
