/*
 * Extends the TSYS_Role entity with the license type code and the names of the license,
 * organization and license type.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 角色及其许可证、机构
    /// </summary>
    public class TsysRoleOrgLicenseViewModel : TSYS_Role
    {
        public string LicenseTypeCode { get; set; }
        public string LicenseName { get; set; }
        public string OrgName { get; set; }
        public string LicenseTypeName { get; set; }
    }
}
