/*
 * Extends TSYS_LicenseLargeScreenTemplate with the license name and the large screen template
 * name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    /// <summary>
    /// 许可证绑定的大屏模板
    /// </summary>
    public class LicenseLargeScreenTemplateModel : TSYS_LicenseLargeScreenTemplate
    {
        public string C_LicenseName { get; set; }
        public string C_LargeScreenTemplateName { get; set; }
    }
}
