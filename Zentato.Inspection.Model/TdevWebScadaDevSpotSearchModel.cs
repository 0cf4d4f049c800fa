/*
 * Filters monitored devices by status, name, device code or id, with a paging flag, page index,
 * page size and a total count slot.
 */
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 监控设备查询
    /// </summary>
    public class TdevWebScadaDevSpotSearchModel
    {
        public string C_Status { get; set; }
        public string C_Name { get; set; }
        public string C_DevCode { get; set; }
        public string C_ID { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
