/*
 * Holds one item of the fire-facility report: a Guid ID, with name, patrol item, check situation
 * and result all as strings.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 消防设施报表项
    /// </summary>
    public class FireFightingFacilitiesItem
    {
        public Guid G_ID { get; set; }
        public string CheckSituation { get; set; }
        public string C_Name { get; set; }
        public string C_PatrolItem { get; set; }
        public string Result { get; set; }
    }
}
