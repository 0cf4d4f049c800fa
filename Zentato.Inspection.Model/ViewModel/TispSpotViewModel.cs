/*
 * Carries one inspection spot's fields as plain auto-properties with no logic. If the filling code
 * leaves them unset, the Guid fields read Guid.Empty, D_CreateOn reads DateTime.MinValue and
 * I_Offset reads 0.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位
    /// </summary>
    public class TispSpotViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public int I_Offset { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
