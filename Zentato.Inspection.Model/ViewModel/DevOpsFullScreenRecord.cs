/*
 * Holds one row of the full-screen device record list, with several record kinds sharing one
 * shape: a numeric Type, store name, time, user, a long status and a string ID.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 设备全屏记录（1 巡检 2 维保 3 报修）
    /// </summary>
    public class DevOpsFullScreenRecord
    {
        /// <summary>
        /// Takes values from the codes listed in the class summary, but nothing here restricts it
        /// to those values.
        /// </summary>
        public int Type { get; set; }
        public string StoreName { get; set; }
        public DateTime RecordTime { get; set; }
        public string UserName { get; set; }
        public long Status { get; set; }
        public string Id { get; set; }
    }
}
