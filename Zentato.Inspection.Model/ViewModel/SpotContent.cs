/*
 * Holds one inspection content on a spot: a Guid ID, an alarm level string and a name.
 * TispSpotContentsViewModel lists these.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位的巡检内容
    /// </summary>
    public class SpotContent
    {
        public Guid C_ContentId { get; set; }
        public string C_ContentAlarmLevel { get; set; }
        public string C_ContentName { get; set; }
    }
}
