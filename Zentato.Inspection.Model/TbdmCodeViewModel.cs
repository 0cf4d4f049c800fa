/*
 * Groups code detail rows under their code main entity as one level of children.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 代码字典树
    /// </summary>
    public class TbdmCodeViewModel : TBDM_CodeMain
    {
        public List<TBDM_CodeDetail> Children { get; set; }
    }
}
