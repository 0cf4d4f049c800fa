/*
 * Repository for TISP_Region keyed by Guid; it declares nothing beyond inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispRegionRepository : IRepositoryBase<TISP_Region>, IRepositoryBaseById<TISP_Region, Guid>
    {
    }
}
