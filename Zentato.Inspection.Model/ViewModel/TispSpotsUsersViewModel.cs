/*
 * Pairs one inspector's id, name and remark with one spot's id, name, number, GPS, position and QR
 * code. A spot assigned to several users therefore needs one instance per user.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及一个巡检员（一行）
    /// </summary>
    public class TispSpotsUsersViewModel
    {
        public Guid C_UserID { get; set; }
        public string C_UserName { get; set; }
        public string C_Remark { get; set; }
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_Number { get; set; }
        public string C_GPS { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
    }
}
