/*
 * Extends TDEV_DevBoxMigrate with the box name and number, plus the names of the last store and
 * the current store.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 箱控迁移记录
    /// </summary>
    public class dev_DevBoxMigrateModel : TDEV_DevBoxMigrate
    {
        public string C_DevBoxName { get; set; }
        public string C_BoxNo { get; set; }
        public string C_LastStoreName { get; set; }
        public string C_CurrentStoreName { get; set; }
    }
}
