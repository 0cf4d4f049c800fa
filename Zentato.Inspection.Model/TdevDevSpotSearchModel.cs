/*
 * Filters device spots by device store code, spot code or id, with a paging flag, page index, page
 * size and total count.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备点位查询
    /// </summary>
    public class TdevDevSpotSearchModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_SpotCode { get; set; }
        public string C_ID { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
