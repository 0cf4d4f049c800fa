/*
 * Declares the data contract for TDEV_DevOpeAccount rows keyed by Guid. It adds a delete by device
 * id that returns an int count, and a search-model query returning a list of selectable account
 * configurations.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevOpeAccountRepository : IRepositoryBase<TDEV_DevOpeAccount>, IRepositoryBaseById<TDEV_DevOpeAccount, Guid>
    {
        Task<int> DeleteByDevIdAsync(string devId);

        Task<List<DevOpeAccountConfigSelect>> GetDevOpeAccountConfigSelectAsync(TdevDevOpeAccountSearchModel searchModel);
    }
}
