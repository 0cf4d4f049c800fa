/*
 * Filters devices by status, device template, store, id, name and organization code, plus a type
 * string.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备查询
    /// </summary>
    public class TdevDevStoreSearchModel
    {
        public string C_Status { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_OrgCode { get; set; }
        public string type { get; set; }
    }
}
