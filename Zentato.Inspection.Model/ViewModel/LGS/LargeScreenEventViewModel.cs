/*
 * Extends TLGS_LargeScreenEvent with the names of its control, device store, box and type.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 大屏事件
    /// </summary>
    public class LargeScreenEventViewModel : TLGS_LargeScreenEvent
    {
        public string C_ControlName { get; set; }
        public string C_DevStoreName { get; set; }
        public string C_BoxName { get; set; }
        public string C_TypeName { get; set; }
    }
}
