/*
 * Entity keyed by the Guid C_Code rather than a C_ID. It holds store and area codes, QR code,
 * name, number, position, status, GPS text, remark, image URL, an offset, map coordinates and
 * audit fields.
 */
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
        /// <summary>
        /// A non-nullable int, so a new instance starts at 0.
        /// </summary>
        public int I_Offset { get; set; }
        /// <summary>
        /// Map coordinates are nullable decimals, so unset coordinates stay null instead of 0.
        /// </summary>
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
    }
}
