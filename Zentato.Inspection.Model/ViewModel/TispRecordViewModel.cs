/*
 * Extends TISP_Record with a name and the creator's name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检记录（含点位名称、创建人）
    /// </summary>
    public class TispRecordViewModel : TISP_Record
    {
        public string C_Name { get; set; }
        public string C_CreateByName { get; set; }
    }
}
