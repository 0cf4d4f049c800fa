using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 许可证类型权限
    /// </summary>
    public class LicenseTypePrivViewModel : TSYS_LicenseTypePriv
    {
    }
}
