/*
 * Repository for TDEV_MaintenancePlan entities keyed by Guid, with every operation inherited from
 * RepositoryBase over InspectionDbContext.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevMaintenancePlanRepository : RepositoryBase<TDEV_MaintenancePlan, Guid>, ITdevMaintenancePlanRepository
    {
        public TdevMaintenancePlanRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
    }
}
