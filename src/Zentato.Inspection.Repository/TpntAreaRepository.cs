/*
 * Relies entirely on RepositoryBase, typed for TPNT_Area with a Guid key, and adds no members of
 * its own.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TpntAreaRepository : RepositoryBase<TPNT_Area, Guid>,ITpntAreaRepository
    {
        public TpntAreaRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
    }
}
