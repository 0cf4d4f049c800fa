/*
 * Extends the TMTN_DevOps entity with display text joined from related records: the device store's
 * code, name and number code, the spot name, the user name and a device URL.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 运维工单（设备、运维点、用户）
    /// </summary>
    public class TmtnDevOpsWithImageViewModel : TMTN_DevOps
    {
        public string DevStoreCode { get; set; }
        public string DevStoreName { get; set; }
        public string DevStoreNumberCode { get; set; }
        public string SpotName { get; set; }
        public string UserName { get; set; }
        public string DevUrl { get; set; }
    }
}
