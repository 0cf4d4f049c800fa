/*
 * Extends TLGS_LargeScreenControl with its type name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 大屏控件
    /// </summary>
    public class LargeScreenControlViewModel : TLGS_LargeScreenControl
    {
        public string C_TypeName { get; set; }
    }
}
