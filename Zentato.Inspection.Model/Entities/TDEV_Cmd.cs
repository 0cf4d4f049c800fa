using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_Cmd
    {
        [Key]
        public string C_ID { get; set; }
    }
}
