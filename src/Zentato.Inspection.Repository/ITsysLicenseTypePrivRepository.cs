/*
 * Repository for TSYS_LicenseTypePriv keyed by Guid; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITsysLicenseTypePrivRepository : IRepositoryBase<TSYS_LicenseTypePriv>, IRepositoryBaseById<TSYS_LicenseTypePriv, Guid>
    {
    }
}
