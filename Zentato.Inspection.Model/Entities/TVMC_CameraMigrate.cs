/*
 * Records a camera move by pairing its camera code with the store code it left and the store code
 * it now has, plus a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_CameraMigrate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CameraCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
