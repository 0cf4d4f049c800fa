/*
 * Extends TDEV_DevBox with the box name and the device store name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 设备箱控绑定
    /// </summary>
    public class DevBoxViewModel : TDEV_DevBox
    {
        public string C_BoxName { get; set; }
        public string C_DevStoreName { get; set; }
    }
}
