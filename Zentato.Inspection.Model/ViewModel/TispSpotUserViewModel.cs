/*
 * Extends TISP_SpotUser with the user name, the spot name, and the store name and code.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点位巡检员
    /// </summary>
    public class TispSpotUserViewModel : TISP_SpotUser
    {
        public string C_UserName { get; set; }
        public string C_SpotName { get; set; }
        public string StoreName { get; set; }
        public string StoreCode { get; set; }
    }
}
