/*
 * Repository contract for TSYS_LicenseLargeScreenTemplate link rows keyed by string. It adds
 * creation, a list query by license code, and two deletes: one clears all links of a license, and
 * the other removes a single license–template pair.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface ILicenseLargeScreenTemplateRepository : IRepositoryBase<TSYS_LicenseLargeScreenTemplate>, IRepositoryBaseById<TSYS_LicenseLargeScreenTemplate, string>
    {
        /// <summary>
        /// Returns a plain Task with no result, so success is not reported to the caller.
        /// </summary>
        Task CreateLicenseLargeScreenTemplateAsync(TSYS_LicenseLargeScreenTemplate entity);

        Task<IEnumerable<LicenseLargeScreenTemplateModel>> GetList(string licenseCode);

        /// <summary>
        /// Removes every template link of the license at once.
        /// </summary>
        Task<bool> DeleteByLicenseCodeAsync(string licenseCode);

        /// <summary>
        /// Both codes are needed, so only the one matching pair is removed.
        /// </summary>
        Task<bool> DeleteLicenseLargeScreenTemplateAsync(string licenseCode, string largeScreenTemplateCode);
    }
}
