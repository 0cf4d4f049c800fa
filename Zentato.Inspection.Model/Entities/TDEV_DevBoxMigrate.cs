/*
 * Entity recording a box code going from C_LastStoreCode to C_CurrentStoreCode, with a name,
 * remark, creator and creation time. Its string C_ID is the key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevBoxMigrate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevBoxCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
