/*
 * Extends TLGS_LargeScreenTemplate with its type name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 大屏模板
    /// </summary>
    public class LGS_LargeScreenTemplateViewModel : TLGS_LargeScreenTemplate
    {
        public string C_TypeName { get; set; }
    }
}
