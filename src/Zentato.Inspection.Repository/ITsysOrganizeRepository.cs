/*
 * Organisation repository keyed by Guid. Beyond the inherited members, it adds a Kid lookup and
 * three queries that return organisations shaped as trees.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITsysOrganizeRepository : IRepositoryBase<TSYS_Org>, IRepositoryBaseById<TSYS_Org, Guid>
    {
        /// <summary>
        /// Synchronous, unlike the other members declared here.
        /// </summary>
        int GetMaxKid();

        /// <summary>
        /// Filters by license type, license, an optional org code and status, and returns
        /// TsysOrganizeTree nodes.
        /// </summary>
        Task<List<TsysOrganizeTree>> GetListTreeAsync(string licenseTypeCode, string licenseCode, Guid? orgCode, string status);

        /// <summary>
        /// Returns the four typed tree lists bundled in TsysOrg for one license code.
        /// </summary>
        Task<TsysOrg> GetOrgsByAsync(string licenseCode);

        Task<List<TsysOrganizeTree>> GetByOrganizeCodeAsync(Guid id);
    }
}
