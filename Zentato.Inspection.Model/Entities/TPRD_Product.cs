using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_Product
    {
        [Key]
        public Guid C_Code { get; set; }
    }
}
