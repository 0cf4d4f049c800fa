/*
 * Repository for TISP_Route keyed by Guid; it declares nothing beyond inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispRouteRepository : IRepositoryBase<TISP_Route>, IRepositoryBaseById<TISP_Route, Guid>
    {
    }
}
