/*
 * Role repository keyed by Guid. It adds one query returning roles joined with organisation and
 * license data for a license code and a status.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITsysRoleRepository : IRepositoryBase<TSYS_Role>, IRepositoryBaseById<TSYS_Role, Guid>
    {
        Task<IEnumerable<TsysRoleOrgLicenseViewModel>> GetBylicenseCodeAsync(string licenseCode, string status);
    }
}
