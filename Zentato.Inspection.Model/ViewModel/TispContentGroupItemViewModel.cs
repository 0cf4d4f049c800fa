/*
 * Extends TISP_ContentGroupItem with an inspection content name and remark.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 内容组的巡检内容
    /// </summary>
    public class TispContentGroupItemViewModel : TISP_ContentGroupItem
    {
        public string ContentName { get; set; }
        public string ContentRemark { get; set; }
    }
}
