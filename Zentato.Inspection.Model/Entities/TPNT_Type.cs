using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_Type
    {
        [Key]
        public string C_Code { get; set; }
    }
}
