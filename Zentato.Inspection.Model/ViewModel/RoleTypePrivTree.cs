/*
 * Holds one privilege menu node with code, name, parent code, type, sort order, remark, image and
 * page URLs, and module. The node holds child nodes of the same type, which forms a tree.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 权限菜单树
    /// </summary>
    public class RoleTypePrivTree
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Type { get; set; }
        public int I_Sort { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public string C_Module { get; set; }
        /// <summary>
        /// A plain bool flag that is false by default.
        /// </summary>
        public bool Open { get; set; }
        /// <summary>
        /// Null until assigned, so a walk over the tree has to handle a null list as well as an
        /// empty one.
        /// </summary>
        public List<RoleTypePrivTree> Children { get; set; }
    }
}
