/*
 * Declares the data contract for TDEV_DevSpot rows keyed by Guid. It adds a delete by device id
 * returning an int, and a search-model list query returning view models.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevSpotRepository : IRepositoryBase<TDEV_DevSpot>, IRepositoryBaseById<TDEV_DevSpot, Guid>
    {
        Task<int> DeleteByDevIdAsync(string devId);
        Task<IEnumerable<TdevDevSpotViewModel>> GetList(TdevDevSpotSearchModel searchModel);
    }
}
