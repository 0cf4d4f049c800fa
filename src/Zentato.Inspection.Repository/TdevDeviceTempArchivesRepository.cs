/*
 * Gives TDEV_DeviceTempArchives entities, keyed by Guid, the generic data access of RepositoryBase
 * over InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TdevDeviceTempArchivesRepository : RepositoryBase<TDEV_DeviceTempArchives, Guid>, ITdevDeviceTempArchivesRepository
    {
        public TdevDeviceTempArchivesRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
    }
}
