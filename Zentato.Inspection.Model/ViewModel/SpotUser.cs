/*
 * Holds one user on a spot as a Guid user ID and a name.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位的巡检员
    /// </summary>
    public class SpotUser
    {
        public Guid C_UserID { get; set; }
        public string C_UserName { get; set; }
    }
}
