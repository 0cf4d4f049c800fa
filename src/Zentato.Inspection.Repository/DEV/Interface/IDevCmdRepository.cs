/*
 * Declares the data contract for TDEV_Cmd rows keyed by string, adding only a search-model query
 * that returns DevCmdViewModel items to the shared members.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevCmdRepository : IRepositoryBase<TDEV_Cmd>, IRepositoryBaseById<TDEV_Cmd, string>
    {
        Task<IEnumerable<DevCmdViewModel>> GetConditionAsync(DevCmdSearchModel searchModel);


    }
}
