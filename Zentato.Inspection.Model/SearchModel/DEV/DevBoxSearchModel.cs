/*
 * Filters device boxes by device store code, box code or record id.
 */
namespace Zentato.Inspection.Model.SearchModel.DEV
{
    /// <summary>
    /// 设备箱控查询
    /// </summary>
    public class DevBoxSearchModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_BoxCode { get; set; }
        public string C_ID { get; set; }
    }
}
