/*
 * Extends TMTN_AlarmShadowRecord with the camera name, the camera service type name and a value
 * string.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.MTN
{
    /// <summary>
    /// 报警录像记录
    /// </summary>
    public class AlarmShadowRecordModel : TMTN_AlarmShadowRecord
    {
        public string C_CameraName { get; set; }
        public string C_CameraServiceTypeName { get; set; }
        public string C_Value { get; set; }
    }
}
