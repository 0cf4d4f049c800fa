/*
 * Carries a list of role Guids to look users up by; the list is null unless set.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 按角色查询用户
    /// </summary>
    public class TsysUserByRoleSearchModel
    {
        public List<Guid> Roles { get; set; }
    }
}
