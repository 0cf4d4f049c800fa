/*
 * Pairs one license type code with a list of LicenseTypePrivTree items, and the list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 许可证类型及其权限树
    /// </summary>
    public class TsysLicenseTypePrivViewModel
    {
        public string LicenseTypeCode { get; set; }
        public List<LicenseTypePrivTree> LicenseTypePrivS { get; set; }
    }
}
