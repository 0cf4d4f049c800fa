/*
 * Declares the data contract for TDEV_Instruction rows keyed by string. Both added queries take
 * the same search model; one returns view models and the other a concrete List of
 * DevInstructionInfo.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevInstructionRepository : IRepositoryBase<TDEV_Instruction>, IRepositoryBaseById<TDEV_Instruction, string>
    {
        Task<IEnumerable<DevInstructionViewModel>> GetConditionAsync(DevInstructionSearchModel searchModel);

        Task<List<DevInstructionInfo>> GetInstructionByCmdCode(DevInstructionSearchModel searchModel);

    }
}
