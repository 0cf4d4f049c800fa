/*
 * Declares the data contract for TDEV_CmdInstruction rows keyed by string. Besides the shared CRUD
 * and by-id members, it adds a search-model query returning view models and two deletes that
 * report a bool: one keyed by a command code and one by an instruction string.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevCmdInstructionRepository : IRepositoryBase<TDEV_CmdInstruction>, IRepositoryBaseById<TDEV_CmdInstruction, string>
    {
        Task<IEnumerable<DevCmdInstructionViewModel>> GetConditionAsync(DevCmdInstructionSearchModel searchModel);

        Task<bool> DeleteBYCmdCode(string cmdCode);

        Task<bool> DeleteBYInstruction(string Instruction);
    }
}
