/*
 * Repository for TDEV_MaintenanceKnowledge keyed by Guid; it declares nothing beyond inherited
 * members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenanceKnowledgeRepository : IRepositoryBase<TDEV_MaintenanceKnowledge>, IRepositoryBaseById<TDEV_MaintenanceKnowledge, Guid>
    {
    }
}
