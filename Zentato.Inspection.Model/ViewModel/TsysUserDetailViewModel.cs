/*
 * Extends TSYS_User with role names and ids as single strings, license and organisation type codes
 * and names, and a RoleTypePrivTree list. The example program walks that list recursively to print
 * a menu tree.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 登录用户详细信息
    /// </summary>
    public class TsysUserDetailViewModel : TSYS_User
    {
        public string RoleNames { get; set; }
        public string RoleIds { get; set; }
        public string LicenseTypeCode { get; set; }
        public string LicenseTypeName { get; set; }
        public string OrgTypeCode { get; set; }
        public string OrgTypeName { get; set; }
        public List<RoleTypePrivTree> RoleTypePrivS { get; set; }
    }
}
