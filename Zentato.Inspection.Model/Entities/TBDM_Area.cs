using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TBDM_Area
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
