/*
 * Filters stores by Guid organization code, status and name; an unset orgCode is Guid.Empty.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 网点查询
    /// </summary>
    public class TpntStoreSearchModel
    {
        public Guid orgCode { get; set; }
        public string C_Status { get; set; }
        public string C_Name { get; set; }
    }
}
