/*
 * Spot-route link repository keyed by Guid. It adds a delete by route and two paged queries that
 * both return routes with nested spot lists.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispSpotRouteRepository : IRepositoryBase<TISP_SpotRoute>, IRepositoryBaseById<TISP_SpotRoute, Guid>
    {
        Task<int> DeleteByRouteIdAsync(Guid routeId);
        /// <summary>
        /// The two paged queries differ only in SpotRoutes versus SpotsRoute, yet share the search
        /// model and result type. Check which one a caller uses before changing either.
        /// </summary>
        Task<PageData<TispSpotsRouteViewModel>> GetSpotRoutesAsyncByPage(TispSpotRouteSearchModel searchViewModel);
        Task<PageData<TispSpotsRouteViewModel>> GetSpotsRouteAsyncByPage(TispSpotRouteSearchModel searchViewModel);
    }
}
