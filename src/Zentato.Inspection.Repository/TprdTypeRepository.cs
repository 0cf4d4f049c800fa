/*
 * Serves TPRD_Type entities keyed by Guid purely through RepositoryBase, handing it the injected
 * context.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TprdTypeRepository : RepositoryBase<TPRD_Type, Guid>, ITprdTypeRepository
    {
        public TprdTypeRepository(InspectionDbContext dbContext) : base(dbContext)
        {


        }


    }
}
