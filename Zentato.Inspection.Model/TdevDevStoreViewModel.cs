/*
 * Extends the device entity with the names of its device, operations, repair, run and plan
 * templates.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备列表（含模板名称）
    /// </summary>
    public class TdevDevStoreViewModel : TDEV_DevStore
    {
        public string C_DevTempName { get; set; }
        public string C_OpsTempName { get; set; }
        public string C_RepairTempName { get; set; }
        public string C_RunTempName { get; set; }
        public string C_PlanTempName { get; set; }
    }
}
