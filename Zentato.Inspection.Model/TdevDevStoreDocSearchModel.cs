/*
 * Filters device documents by status, name, device store code, a single id or a list of ids, with
 * paging fields and total count.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备文档查询
    /// </summary>
    public class TdevDevStoreDocSearchModel
    {
        public string C_Status { get; set; }
        public string C_Name { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_ID { get; set; }
        /// <summary>
        /// IdList stays null unless a caller sets it.
        /// </summary>
        public List<string> IdList { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }
}
