/*
 * Filters device moves by device store code, id, name, and the current or previous store code.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备迁移查询
    /// </summary>
    public class TdevDevStoreMigrateSearchModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CurrentStoreCode { get; set; }
        public string C_LastStoreCode { get; set; }
    }
}
