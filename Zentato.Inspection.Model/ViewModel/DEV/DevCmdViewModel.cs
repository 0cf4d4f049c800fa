/*
 * Extends TDEV_Cmd with its type name and organization name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 设备指令
    /// </summary>
    public class DevCmdViewModel : TDEV_Cmd
    {
        public string C_TypeName { get; set; }
        public string C_OrgName { get; set; }
    }
}
