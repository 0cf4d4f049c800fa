/*
 * Entity keyed by its string C_SKUCode, so each SKU code is unique. It holds descriptive strings
 * such as name, spec, brand, vendor, origin, unit, image and icon paths, plus type and status
 * codes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_ProdSKU
    {
        [Key]
        public string C_SKUCode { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
        public string C_Unit { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        /// <summary>
        /// I_MinStock, I_ValiDays and I_AlarmDays are non-nullable ints, so a new instance starts
        /// each at 0.
        /// </summary>
        public int I_MinStock { get; set; }
        public int I_ValiDays { get; set; }
        public int I_AlarmDays { get; set; }
        public string C_TypeCode { get; set; }
        public string C_Status { get; set; }
    }
}
