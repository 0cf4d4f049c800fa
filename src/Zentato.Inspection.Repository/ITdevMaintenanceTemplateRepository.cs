/*
 * Repository for TDEV_MaintenanceTemplate keyed by Guid; it declares nothing beyond inherited
 * members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenanceTemplateRepository : IRepositoryBase<TDEV_MaintenanceTemplate>, IRepositoryBaseById<TDEV_MaintenanceTemplate, Guid>
    {
    }
}
