using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_MessageFile
    {
        [Key]
        public string C_ID { get; set; }
    }
}
