/*
 * Turns the privilege entity into a recursive tree node with an open flag and children of the same
 * type.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 许可证类型权限树
    /// </summary>
    public class LicenseTypePrivTree : TSYS_Priv
    {
        public bool Open { get; set; }
        public List<LicenseTypePrivTree> Children { get; set; }
    }
}
