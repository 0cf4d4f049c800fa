
/*
 * Filters a product-with-device-data query by store and area, with paging settings.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 产品设备数据查询
    /// </summary>
    public class TprdProductWithDataSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        /// <summary>
        /// PageIndex and PageSize default to 0, and no range check is applied to them here.
        /// </summary>
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
