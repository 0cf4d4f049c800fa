/*
 * Holds a spot's basic fields together with an I_Offset value and the code, name and number code
 * of a device store.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及其设备仓
    /// </summary>
    public class TispSpotDevStoreViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// A plain int that is 0 when unset, with no range applied here.
        /// </summary>
        public int I_Offset { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_DevStoreName { get; set; }
        public string C_DevNumberCode { get; set; }
    }
}
