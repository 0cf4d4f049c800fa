/*
 * Extends TSYS_User with a single role id and name, the organisation's name in short and long
 * forms, and a type code. A user with several roles therefore needs one instance per role.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    public class TsysUserDetailWithOrgRoleDto : TSYS_User
    {
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
        public string OrgName { get; set; }
        public string OrgSName { get; set; }
        public string OrgLName { get; set; }
        public string C_Type { get; set; }
    }
}
