/*
 * Entity keyed by string that links a push result code to a camera code, camera service type,
 * C_DevStoreCode and type, all stored as strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_AlarmShadowRecord
    {
        [Key]
        public string C_ID { get; set; }
        public string C_PushMsgResultCode { get; set; }
        public string C_CameraServiceType { get; set; }
        public string C_CameraCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Type { get; set; }
    }
}
