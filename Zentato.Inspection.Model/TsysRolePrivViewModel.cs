using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 角色权限
    /// </summary>
    public class TsysRolePrivViewModel : TSYS_RolePriv
    {
    }
}
