/*
 * Declares the data contract for TBDM_CodeMain rows keyed by string. It adds a tree-shaped list
 * query and a delete by code that reports a bool.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmCodeRepository: IRepositoryBase<TBDM_CodeMain>, IRepositoryBaseById<TBDM_CodeMain, string>
    {
        Task<List<TbdmCodeViewModel>> GetProvListTreeAsync();

        Task<bool> DeleteByCodeAsync(string code);
    }
}
