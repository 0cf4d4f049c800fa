/*
 * Declares the data contract for TDEV_DevBox rows keyed by string. It adds a search-model query
 * that returns view models, and a delete by store code that reports a bool.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevBoxRepository : IRepositoryBase<TDEV_DevBox>, IRepositoryBaseById<TDEV_DevBox, string>
    {
        Task<IEnumerable<DevBoxViewModel>> GetConditionAsync(DevBoxSearchModel searchModel);

        Task<bool> DeleteBYDevStoreCode(string devStoreCode);

    }
}
