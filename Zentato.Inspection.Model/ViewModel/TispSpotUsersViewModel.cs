/*
 * Holds a spot's ID, name, number, GPS, position, QR code and remark. Its users come as a SpotUser
 * list that is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及其巡检员列表
    /// </summary>
    public class TispSpotUsersViewModel
    {
        public Guid C_SpotID { get; set; }
        public string C_SpotName { get; set; }
        public string C_Number { get; set; }
        public string C_GPS { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_Remark { get; set; }
        public List<SpotUser> SpotUserList { get; set; }
    }
}
