/*
 * Repository contract for TVMC_Camera entities keyed by string, extending the generic bases with
 * one filtered query.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraRepository : IRepositoryBase<TVMC_Camera>, IRepositoryBaseById<TVMC_Camera, string>
    {
        /// <summary>
        /// Returns camera view models matching the fields of the search model.
        /// </summary>
        Task<IEnumerable<VmcCameraViewModel>> GetConditionAsync(VmcCameraSearch searchModel);
    }
}
