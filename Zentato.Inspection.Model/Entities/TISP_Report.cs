/*
 * Entity keyed by the Guid G_ID, with a name, store and dev-store codes, an int I_Type, group
 * name, remark, status and creation time. The D_Start to D_End range uses non-nullable DateTime
 * values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Report
    {
        [Key]
        public Guid G_ID { get; set; }
        public string C_Name { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public int I_Type { get; set; }
        public string C_GroupName { get; set; }
        public DateTime D_CreateTime { get; set; }
        public string C_Remark { get; set; }
        public DateTime D_Start { get; set; }
        public DateTime D_End { get; set; }
        public string C_Status { get; set; }
    }
}
