using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TAIC_DevAIBox
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
