/*
 * Gives TSYS_Post rows, keyed by Guid, only the data access inherited from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;

namespace Zentato.Inspection.Repository
{
    public class TsysPostRepository : RepositoryBase<TSYS_Post, Guid>, ITsysPostRepository
    {
        public TsysPostRepository(InspectionDbContext dbContext) : base(dbContext)
        { }

    }
}
