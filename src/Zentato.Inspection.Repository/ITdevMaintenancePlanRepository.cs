/*
 * Repository for TDEV_MaintenancePlan keyed by Guid; it declares nothing beyond inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenancePlanRepository : IRepositoryBase<TDEV_MaintenancePlan>, IRepositoryBaseById<TDEV_MaintenancePlan, Guid>
    {
    }
}
