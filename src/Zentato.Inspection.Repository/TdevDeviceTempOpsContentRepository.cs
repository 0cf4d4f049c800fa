/*
 * Gives TDEV_DeviceTempOpsContent entities, keyed by Guid, the generic data access of
 * RepositoryBase over InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TdevDeviceTempOpsContentRepository : RepositoryBase<TDEV_DeviceTempOpsContent, Guid>, ITdevDeviceTempOpsContentRepository
    {
        public TdevDeviceTempOpsContentRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
    }
}
