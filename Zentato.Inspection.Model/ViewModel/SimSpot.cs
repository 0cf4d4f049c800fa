/*
 * Gives a minimal spot: a Guid code and a name.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位（简）
    /// </summary>
    public class SimSpot
    {
        public Guid C_SpotCode { get; set; }
        public string C_SpotName { get; set; }
    }
}
