/*
 * Has the same recursive tree shape as the license type tree, built on the privilege entity with
 * an open flag and same-typed children.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 角色权限树
    /// </summary>
    public class RolePrivTree : TSYS_Priv
    {
        public bool Open { get; set; }
        public List<RolePrivTree> Children { get; set; }
    }
}
