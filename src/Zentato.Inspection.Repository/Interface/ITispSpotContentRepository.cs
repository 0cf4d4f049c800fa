/*
 * Spot-content link repository keyed by Guid. It adds a content lookup by spot and two deletes.
 */
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispSpotContentRepository : IRepositoryBase<TISP_SpotContent>, IRepositoryBaseById<TISP_SpotContent, Guid>
    {
        /// <summary>
        /// Returns IEnumerable directly, not a Task, so callers do not await it.
        /// </summary>
        IEnumerable<TISP_Content> GetBySpotCodeAsync(Guid id);
        /// <summary>
        /// Deletes by an arbitrary predicate over link rows and returns no count, unlike
        /// DeleteBySpotIdAsync.
        /// </summary>
        Task DeleteByConditionAsync(Expression<Func<TISP_SpotContent, bool>> expression);
        Task<int> DeleteBySpotIdAsync(Guid spotId);
    }
}
