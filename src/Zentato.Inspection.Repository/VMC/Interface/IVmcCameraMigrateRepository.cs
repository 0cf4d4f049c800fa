/*
 * Repository contract for TVMC_CameraMigrate entities keyed by string, extending the generic bases
 * with one filtered query.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraMigrateRepository : IRepositoryBase<TVMC_CameraMigrate>, IRepositoryBaseById<TVMC_CameraMigrate, string>
    {
        /// <summary>
        /// Returns VmcCameraMigrateViewModel rows matching the fields of the search model.
        /// </summary>
        Task<IEnumerable<VmcCameraMigrateViewModel>> GetConditionAsync(VmcCameraMigrateSearch searchModel);
    }
}
