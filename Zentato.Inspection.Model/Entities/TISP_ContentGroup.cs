using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_ContentGroup
    {
        [Key]
        public Guid G_ID { get; set; }
    }
}
