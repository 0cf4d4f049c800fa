/*
 * Extends the device move entity with the device number code, both store names and a user name for
 * display.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备迁移记录
    /// </summary>
    public class TdevDevStoreMigrateViewModel : TDEV_DevStoreMigrate
    {
        public string C_NumberCode { get; set; }
        public string C_LastStoreName { get; set; }
        public string C_CurrentStoreName { get; set; }
        public string C_UserName { get; set; }
    }
}
