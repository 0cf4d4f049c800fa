/*
 * Bundles four separate organisation tree lists, one each for owner, platform, supervise and
 * supplier organisations. Each list holds TsysOrganizeTree nodes that nest through Children.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 按类型分组的机构树
    /// </summary>
    public class TsysOrg
    {
        public List<TsysOrganizeTree> OwnerOrgList { get; set; }
        public List<TsysOrganizeTree> PlatformOrgList { get; set; }
        public List<TsysOrganizeTree> SuperviseOrgList { get; set; }
        public List<TsysOrganizeTree> SupplierOrgList { get; set; }
    }
}
