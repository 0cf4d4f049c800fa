/*
 * Repository for TDEV_MaintenanceKnowledge entities with Guid keys, relying entirely on
 * RepositoryBase for data access through InspectionDbContext.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevMaintenanceKnowledgeRepository : RepositoryBase<TDEV_MaintenanceKnowledge, Guid>, ITdevMaintenanceKnowledgeRepository
    {
        public TdevMaintenanceKnowledgeRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
    }
}
