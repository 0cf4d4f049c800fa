using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TLGS_LargeScreenTemplate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
    }
}
