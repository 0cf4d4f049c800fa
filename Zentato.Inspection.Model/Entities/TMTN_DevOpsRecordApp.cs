using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_DevOpsRecordApp
    {
        [Key]
        public string C_ID { get; set; }
    }
}
