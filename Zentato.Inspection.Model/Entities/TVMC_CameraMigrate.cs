using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_CameraMigrate
    {
        [Key]
        public string C_ID { get; set; }
    }
}
