/*
 * Adds the camera template name, store name, type name and type value to the TVMC_Camera entity
 * for display.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    /// <summary>
    /// 摄像机
    /// </summary>
    public class VmcCameraViewModel : TVMC_Camera
    {
        public string C_CameraTempName { get; set; }
        public string C_StoreName { get; set; }
        public string C_TypeName { get; set; }
        public string TypeValue { get; set; }
    }
}
