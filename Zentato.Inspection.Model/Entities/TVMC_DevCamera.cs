/*
 * Binds a camera code to a device store code with a status and creation time, under its own string
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_DevCamera
    {
        [Key]
        public string C_ID { get; set; }
        public string C_CameraCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
