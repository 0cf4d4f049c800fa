using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TLGS_LargeScreenControl
    {
        [Key]
        public string C_ID { get; set; }
    }
}
