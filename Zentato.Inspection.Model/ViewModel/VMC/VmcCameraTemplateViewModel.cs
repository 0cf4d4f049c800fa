/*
 * Adds the creator's display name to the TVMC_CameraTemplate entity.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    /// <summary>
    /// 摄像机模板
    /// </summary>
    public class VmcCameraTemplateViewModel : TVMC_CameraTemplate
    {
        public string C_CreateName { get; set; }
    }
}
