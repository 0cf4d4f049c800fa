using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Spot
    {
        [Key]
        public Guid C_Code { get; set; }
        public string C_StoreCode { get; set; }
        public string C_QRCode { get; set; }
        public string C_Name { get; set; }
        public string C_Number { get; set; }
        public string C_Position { get; set; }
        public string C_AreaCode { get; set; }
        public string C_Status { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
    }
}
