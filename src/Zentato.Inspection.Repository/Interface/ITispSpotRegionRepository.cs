/*
 * Spot-region link repository keyed by Guid. It adds a delete by region and two paged queries that
 * both return regions with nested spot lists.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispSpotRegionRepository : IRepositoryBase<TISP_SpotRegion>, IRepositoryBaseById<TISP_SpotRegion, Guid>
    {
        Task<int> DeleteByRegionIdAsync(Guid RegionId);
        /// <summary>
        /// The two paged queries differ only in SpotRegions versus SpotsRegion, yet share the
        /// search model and result type. Check which one a caller uses before changing either.
        /// </summary>
        Task<PageData<TispSpotsRegionViewModel>> GetSpotRegionsAsyncByPage(TispSpotRegionSearchModel searchViewModel);
        Task<PageData<TispSpotsRegionViewModel>> GetSpotsRegionAsyncByPage(TispSpotRegionSearchModel searchViewModel);
    }
}
