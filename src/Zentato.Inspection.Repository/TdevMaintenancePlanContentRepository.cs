/*
 * Repository for TDEV_MaintenancePlanContent entities keyed by Guid, where all data access comes
 * from RepositoryBase over the injected InspectionDbContext.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevMaintenancePlanContentRepository : RepositoryBase<TDEV_MaintenancePlanContent, Guid>, ITdevMaintenancePlanContentRepository
    {
        public TdevMaintenancePlanContentRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
    }
}
