/*
 * Repository for TISP_Region rows keyed by Guid; it declares only a constructor, so all its data
 * access is inherited from RepositoryBase over the given InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Model;
using System;

namespace Zentato.Inspection.Repository
{
    public class TispRegionRepository : RepositoryBase<TISP_Region, Guid>, ITispRegionRepository
    {

        public TispRegionRepository(InspectionDbContext dbContext)
            : base(dbContext)
        {

        }
    }
}
