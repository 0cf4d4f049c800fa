/*
 * Spot-user assignment repository keyed by Guid. It lists assignments by spot or by user and pages
 * them either raw or grouped by spot. It also deletes by spot or by user and looks up a single
 * spot-user pair.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispSpotUserRepository : IRepositoryBase<TISP_SpotUser>, IRepositoryBaseById<TISP_SpotUser, Guid>
    {
        Task<IEnumerable<TispSpotUserViewModel>> GetBySpotIdAsync(Guid spotId);
        /// <summary>
        /// Returns the user's spots grouped per store, one TispUserStoreRouteSpotViewModel per
        /// store.
        /// </summary>
        Task<IEnumerable<TispUserStoreRouteSpotViewModel>> GetByUserIdAsync(Guid userId);
        Task<IEnumerable<TispSpotUserViewModel>> GetAsyncByPage(int pageSize, int pageIndex);
        /// <summary>
        /// This overload takes a raw size and index and returns a plain sequence. The next one
        /// takes a search model and returns PageData.
        /// </summary>
        Task<IEnumerable<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(int pageSize, int pageIndex);
        Task<PageData<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(TispSpotUserSearchModel searchViewModel);
        Task<int> DeleteBySpotIdAsync(Guid spotId);
        Task<int> DeleteByUserIdAsync(Guid userId);
        /// <summary>
        /// Returns an int for the spot-user pair rather than the assignment row itself.
        /// </summary>
        Task<int> GetBySpotIdAndUserIdAsync(Guid spotId, Guid userId);
    }
}
