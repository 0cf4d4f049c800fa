/*
 * Extends the TMTN_RepairOrder entity so one instance carries a whole list row. It adds device
 * image, name and number, four template codes, manufacturer data and the creator's and last
 * updater's display names.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 维修单列表行
    /// </summary>
    public class TmtnRepairOrderRecordDetailViewMode : TMTN_RepairOrder
    {
        public string DevStoreImage { get; set; }
        public string DevName { get; set; }
        public string DevNumberCode { get; set; }
        /// <summary>
        /// Four template codes sit side by side as separate strings, and any of them may be null
        /// when unset.
        /// </summary>
        public string C_OpsTempCode { get; set; }
        public string C_PlanTempCode { get; set; }
        public string C_RepairTempCode { get; set; }
        public string C_RunTempCode { get; set; }
        public string DevTempImage { get; set; }
        public string C_Manufacturer { get; set; }
        public string C_Parameter { get; set; }
        public string C_Marker { get; set; }
        /// <summary>
        /// These are display names, kept apart from whatever id fields the inherited entity holds.
        /// </summary>
        public string CreateByName { get; set; }
        public string LastUpdatedByName { get; set; }
    }
}
