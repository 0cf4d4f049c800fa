/*
 * Extends TLGS_LargeScreen with its store name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 大屏
    /// </summary>
    public class LargeScreenViewModel : TLGS_LargeScreen
    {
        public string C_StoreName { get; set; }
    }
}
