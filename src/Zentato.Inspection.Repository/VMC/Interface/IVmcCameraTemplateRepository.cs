/*
 * Repository contract for TVMC_CameraTemplate entities keyed by string, extending the generic
 * bases with one filtered query.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraTemplateRepository : IRepositoryBase<TVMC_CameraTemplate>, IRepositoryBaseById<TVMC_CameraTemplate, string>
    {
        /// <summary>
        /// Returns camera template view models matching the fields of the search model.
        /// </summary>
        Task<IEnumerable<VmcCameraTemplateViewModel>> GetConditionAsync(VmcCameraTemplateSearch searchModel);
    }
}
