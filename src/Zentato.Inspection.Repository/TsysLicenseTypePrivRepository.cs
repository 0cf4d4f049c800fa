/*
 * Repository for TSYS_LicenseTypePriv entities keyed by Guid, adding nothing beyond the inherited
 * RepositoryBase operations.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TsysLicenseTypePrivRepository : RepositoryBase<TSYS_LicenseTypePriv, Guid>, ITsysLicenseTypePrivRepository
    {
        public TsysLicenseTypePrivRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
