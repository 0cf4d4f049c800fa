/*
 * A code-main style node whose Children holds device template entities, so the tree has two levels
 * rather than nesting its own type.
 */
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备模板树
    /// </summary>
    public class TdevDeviceTemplateTree
    {
        public string C_MainCode { get; set; }
        public string C_ID { get; set; }
        public string C_Status { get; set; }
        public string C_Value { get; set; }
        public string C_IsSys { get; set; }
        public string C_Name { get; set; }
        public string C_Remark { get; set; }
        public List<TDEV_DeviceTemplate> Children { get; set; }
    }
}
