/*
 * Flat data holder for one record. It combines its own identifiers and codes with the display
 * names of a linked template and store, an ordering number, audit fields and two status values.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// AI盒子
    /// </summary>
    public class AiBoxModel
    {
        public string CId { get; set; }
        public string CName { get; set; }
        public string CAiboxNo { get; set; }
        public string CQrcode { get; set; }
        public string CMachineCode { get; set; }
        /// <summary>
        /// Nullable, so a missing production date stays null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? DProdDate { get; set; }
        public string CAIBoxTemplateCode { get; set; }
        public string CAIBoxTemplateName { get; set; }
        public string CStoreCode { get; set; }
        public string CStoreName { get; set; }
        public string CCfgUrl { get; set; }
        public int I_Sort { get; set; }
        public string CRemark { get; set; }
        public string CCreateBy { get; set; }
        public DateTime DCreateOn { get; set; }
        public string CLastUpdatedBy { get; set; }
        public DateTime? DLastUpdatedOn { get; set; }
        public string CRunStatus { get; set; }
        /// <summary>
        /// CStatus is an int while CRunStatus is a string; the two are separate values.
        /// </summary>
        public int CStatus { get; set; }
    }
}
