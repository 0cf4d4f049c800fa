using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 内容组的巡检内容
    /// </summary>
    public class TispContentGroupItemViewModel
    {
    }
}
