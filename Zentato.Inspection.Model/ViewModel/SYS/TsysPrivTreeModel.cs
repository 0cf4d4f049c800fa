/*
 * Extends TSYS_Priv with module and type names, an Open flag and child nodes of its own type, so
 * entries nest into a tree.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    /// <summary>
    /// 权限树
    /// </summary>
    public class TsysPrivTreeModel : TSYS_Priv
    {
        public string C_ModuleName { get; set; }
        public string C_TypeName { get; set; }
        public bool Open { get; set; }
        /// <summary>
        /// Null until assigned, so a leaf can show up as null or as an empty list.
        /// </summary>
        public List<TsysPrivTreeModel> Children { get; set; }
    }
}
