using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class TsysUserViewModel : TSYS_User
    {
    }
}
