/*
 * Holds one flat product record. It combines per-item fields (QR code, store, device, dates, alarm
 * state and status) with SKU fields (name, spec, brand, unit, images, and stock and day limits),
 * plus a store name.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.PRD
{
    /// <summary>
    /// 产品信息
    /// </summary>
    public class ProductModel
    {
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        /// <summary>
        /// Every date here is nullable except D_CreateOn, which reads as DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        /// <summary>
        /// Int flags default to 0. I_Status is an int while C_Status further down is a string, so
        /// the two are set independently.
        /// </summary>
        public int I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int I_Status { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
        public string C_Unit { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        /// <summary>
        /// I_MinStock, I_ValiDays and I_AlarmDays are plain ints with no range check applied to
        /// them.
        /// </summary>
        public int I_MinStock { get; set; }
        public int I_ValiDays { get; set; }
        public int I_AlarmDays { get; set; }
        public string TypeCode { get; set; }
        public string C_Status { get; set; }
        public string C_StoreName { get; set; }
    }
}
