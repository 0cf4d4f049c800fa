/*
 * Repository for TDEV_MaintenancePlanContent keyed by Guid; it declares nothing beyond inherited
 * members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenancePlanContentRepository : IRepositoryBase<TDEV_MaintenancePlanContent>, IRepositoryBaseById<TDEV_MaintenancePlanContent, Guid>
    {
    }
}
