/*
 * Extends TSYS_RoleHand with the role name and the handheld's name, number, machine code and
 * C_Marker.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    /// <summary>
    /// 角色绑定的手持终端
    /// </summary>
    public class TSYSRoleHandModel : TSYS_RoleHand
    {
        public string C_RoleName { get; set; }
        public string C_HandName { get; set; }
        public string C_HandNo { get; set; }
        public string C_MachineCode { get; set; }
        public string C_Marker { get; set; }
    }
}
