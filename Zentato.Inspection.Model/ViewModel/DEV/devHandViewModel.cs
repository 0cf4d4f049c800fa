/*
 * Extends TDEV_Hand with the organization name and a long field named bindCut.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 手持终端
    /// </summary>
    public class devHandViewModel : TDEV_Hand
    {
        public string C_OrgName { get; set; }
        public long bindCut { get; set; }
    }
}
