/*
 * Declares the data contract for TMTN_SpotDevOpsContent rows keyed by Guid. It adds a delete by
 * spot id returning an int, and a lookup that returns TMTN_DevOpsContent synchronously.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnSpotDevOpsContentRepository : IRepositoryBase<TMTN_SpotDevOpsContent>, IRepositoryBaseById<TMTN_SpotDevOpsContent, Guid>
    {
        Task<int> DeleteBySpotIdAsync(string spotId);

        IEnumerable<TMTN_DevOpsContent> GetBySpotCodeAsync(string id);

    }
}
