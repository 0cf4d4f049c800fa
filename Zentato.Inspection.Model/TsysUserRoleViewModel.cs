/*
 * Links one user code to one role code, both typed as Guid.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 用户角色
    /// </summary>
    public class TsysUserRoleViewModel
    {
        public Guid C_UserCode { get; set; }
        public Guid C_RoleCode { get; set; }
    }
}
