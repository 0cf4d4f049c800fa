/*
 * Entity recording C_DevStoreCode going from C_LastStoreCode to C_CurrentStoreCode, with name,
 * creator and time, like TDEV_DevBoxMigrate without the remark.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevStoreMigrate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
