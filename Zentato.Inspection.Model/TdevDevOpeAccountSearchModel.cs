/*
 * Filters the operation ledger by device store code between nullable start and end times.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运行台账查询
    /// </summary>
    public class TdevDevOpeAccountSearchModel
    {
        public string C_DevStoreCode { get; set; }
        public DateTime? D_Start { get; set; }
        public DateTime? D_End { get; set; }
    }
}
