
/*
 * Holds three strings, openId, type and status, each null until set.
 */
namespace Zentato.Inspection.Model.ViewModel.PRD
{
    /// <summary>
    /// 用户权限
    /// </summary>
    public class PrivModel
    {
        public string openId { get; set; }
        public string type { get; set; }
        public string status { get; set; }
    }
}
