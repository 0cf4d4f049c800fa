/*
 * Relies entirely on RepositoryBase, typed for TSEC_Record with a Guid key, and adds no members of
 * its own.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;

namespace Zentato.Inspection.Repository
{
    public class TsecRecordRepository : RepositoryBase<TSEC_Record, Guid>, ITsecRecordRepository
    {
        public TsecRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
