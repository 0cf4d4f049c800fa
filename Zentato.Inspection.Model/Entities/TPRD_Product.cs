/*
 * Entity keyed by the Guid C_Code. It ties a SKU code, device code and spot code to a store and
 * area, with nullable map coordinates and dates, an image, QR code, remark, audit fields and int
 * alarm and status values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_Product
    {
        [Key]
        public Guid C_Code { get; set; }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        /// <summary>
        /// A string, the same type as the TPRD_ProdSKU key.
        /// </summary>
        public string C_SKUCode { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_SpotCode { get; set; }
        /// <summary>
        /// D_ProdDate, D_ValiDate and D_LastISP are nullable, so any of them may be absent.
        /// </summary>
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        /// <summary>
        /// An int rather than a bool, kept alongside the C_AlarmMsg text.
        /// </summary>
        public int I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int I_Sort { get; set; }
        public string C_QRCode { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Unlike most TISP and TMTN entities, the creator and updater here are strings, not Guids.
        /// </summary>
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public int I_Status { get; set; }
    }
}
