using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_CameraTemplate
    {
        [Key]
        public string C_ID { get; set; }
    }
}
