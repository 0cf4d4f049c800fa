/*
 * Repository for TDEV_MaintenanceTemplate entities keyed by Guid, using only RepositoryBase's data
 * access through the injected InspectionDbContext.
 */
using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevMaintenanceTemplateRepository : RepositoryBase<TDEV_MaintenanceTemplate, Guid>, ITdevMaintenanceTemplateRepository
    {
        public TdevMaintenanceTemplateRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
    }
}
