/*
 * A recursive code-and-name node whose Children nest the same type for the province, city and
 * district levels.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 省、市、区树
    /// </summary>
    public class TbdmProvViewModel
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public List<TbdmProvViewModel> Children { get; set; }
    }
}
