using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Message
    {
        [Key]
        public string C_ID { get; set; }
    }
}
