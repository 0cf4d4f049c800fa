/*
 * Gives TSYS_Version entities, keyed by Guid, the generic data access of RepositoryBase over
 * InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TsysVersionRepository:RepositoryBase<TSYS_Version,Guid>, ITsysVersionRepository
    {
        public TsysVersionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
