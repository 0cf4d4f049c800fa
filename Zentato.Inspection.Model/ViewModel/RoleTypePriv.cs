using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 角色权限
    /// </summary>
    public class RoleTypePriv : TSYS_Priv
    {

    }
}
