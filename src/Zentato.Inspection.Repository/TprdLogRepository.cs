/*
 * Relies entirely on RepositoryBase, typed for TPRD_Log with a Guid key, and adds no members of
 * its own.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;

namespace Zentato.Inspection.Repository
{
    public class TprdLogRepository : RepositoryBase<TPRD_Log, Guid>, ITprdLogRepository
    {
        public TprdLogRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
