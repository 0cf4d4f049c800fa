/*
 * Extends the box entity with an image path and the name of its box template.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 箱控（含箱控模板）
    /// </summary>
    public class TdevBoxViewModel : TDEV_Box
    {
        public string C_ImagePath { get; set; }
        public string C_BoxTempName { get; set; }
    }
}
