/*
 * Repository for TISP_Route rows keyed by Guid; it declares only a constructor, so all its data
 * access is inherited from RepositoryBase over the given InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Model;
using System;

namespace Zentato.Inspection.Repository
{
    public class TispRouteRepository : RepositoryBase<TISP_Route, Guid>, ITispRouteRepository
    {

        public TispRouteRepository(InspectionDbContext dbContext)
            : base(dbContext)
        {

        }
    }
}
