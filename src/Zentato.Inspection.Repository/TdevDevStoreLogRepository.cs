/*
 * Repository for TDEV_DevStoreLog rows keyed by Guid, with all data access inherited from
 * RepositoryBase over InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TdevDevStoreLogRepository : RepositoryBase<TDEV_DevStoreLog, Guid>, ITdevDevStoreLogRepository
    {
        public TdevDevStoreLogRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
    }
}
