/*
 * Holds a spot's code, number, name, position, QR code, GPS and remark. Its inspection contents
 * come as a SpotContent list that is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及其巡检内容列表
    /// </summary>
    public class TispSpotContentsViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Number { get; set; }
        public string C_Name { get; set; }
        public string C_Position { get; set; }
        public string C_QRCode { get; set; }
        public string C_GPS { get; set; }
        public string C_Remark { get; set; }
        public List<SpotContent> SpotContentList { get; set; }
    }
}
