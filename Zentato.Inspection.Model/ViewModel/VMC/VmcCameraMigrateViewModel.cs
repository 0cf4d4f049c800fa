/*
 * Adds the previous and current store names to the TVMC_CameraMigrate entity, so a migration
 * notice can show both ends of the move.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    /// <summary>
    /// 摄像机迁移通知单
    /// </summary>
    public class VmcCameraMigrateViewModel : TVMC_CameraMigrate
    {
        public string C_LastStoreName { get; set; }
        public string C_CurrentStoreName { get; set; }
    }
}
