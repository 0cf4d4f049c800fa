/*
 * Holds the rectification form as two string lists, rectification content and implementation, and
 * both are null until assigned.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 隐患整改验收单
    /// </summary>
    public class HiddenDangerRectificationAcceptanceFormViewModel
    {
        public List<string> RectificationContent { get; set; }
        public List<string> Implementation { get; set; }
    }
}
