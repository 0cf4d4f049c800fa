/*
 * Filters a privilege query by a single status string.
 */
namespace Zentato.Inspection.Model.ViewModel.SYS
{
    /// <summary>
    /// 权限查询
    /// </summary>
    public class TsysPrivSearch
    {
        public string C_Status { get; set; }
    }
}
