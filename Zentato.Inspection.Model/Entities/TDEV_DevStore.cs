/*
 * Entity keyed by a string C_ID. It holds GPS text, name, number code, remark, status, two URLs, a
 * store code, a user config string and a sort order. Five independent template-code strings let
 * each kind of template be set, or left null, on its own.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevStore
    {
        [Key]
        public string C_ID { get; set; }
        public string C_GPS { get; set; }
        public string C_Name { get; set; }
        public string C_NumberCode { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string C_Url { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_OpsTempCode { get; set; }
        public string C_RepairTempCode { get; set; }
        public string C_RunTempCode { get; set; }
        public string C_PlanTempCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_UserConfig { get; set; }
        public int I_Sort { get; set; }
        public string C_StaticUrl { get; set; }
    }
}
