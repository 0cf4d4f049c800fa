using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 组织信息
    /// </summary>
    public class TsysOrganizeViewModel : TSYS_Org
    {
    }
}
