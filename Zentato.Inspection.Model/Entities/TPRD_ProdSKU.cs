using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_ProdSKU
    {
        [Key]
        public string C_SKUCode { get; set; }
    }
}
