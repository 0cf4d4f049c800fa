/*
 * Extends the TVMC_DevCamera binding entity with display fields for the bound camera: name,
 * number, run and camera status, serial, type and type value. It also adds the device store's name
 * and number code and a video URL.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    /// <summary>
    /// 设备摄像机绑定
    /// </summary>
    public class VmcDevCameraViewModel : TVMC_DevCamera
    {
        public string C_CameraName { get; set; }
        public string C_CameraNo { get; set; }
        public string C_RunStatus { get; set; }
        public string C_CameraStatus { get; set; }
        public string C_Serial { get; set; }
        public string Codes { get; set; }
        public string C_CameraType { get; set; }
        public string C_CameraTypeValue { get; set; }
        public string C_DevStoreName { get; set; }
        public string C_NumberCode { get; set; }
        public string C_VideoURL { get; set; }
    }
}
