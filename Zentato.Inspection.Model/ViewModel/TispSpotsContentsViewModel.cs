/*
 * Adds one content's id, name and alarm level to the inherited TISP_Spot fields. Each instance
 * therefore pairs one spot with one content.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位及一项巡检内容（一行）
    /// </summary>
    public class TispSpotsContentsViewModel : TISP_Spot
    {
        public Guid C_ContentId { get; set; }
        public string C_ContentAlarmLevel { get; set; }
        public string C_ContentName { get; set; }
    }
}
