using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_Product
    {
        [Key]
        public Guid C_Code { get; set; }
        public string C_SpotCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public string C_DeviceCode { get; set; }
    }
}
