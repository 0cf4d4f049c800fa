using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_DevCamera
    {
        [Key]
        public string C_ID { get; set; }
    }
}
