/*
 * Adds an Open flag and a Children list to the TSYS_Org entity so organisations can nest into a
 * recursive tree. Children stays null until assigned.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 机构树
    /// </summary>
    public class TsysOrganizeTree : TSYS_Org
    {
        public bool Open { get; set; }
        public List<TsysOrganizeTree> Children { get; set; }
    }
}
