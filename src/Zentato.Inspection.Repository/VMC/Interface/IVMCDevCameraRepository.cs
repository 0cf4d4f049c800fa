/*
 * Repository contract for TVMC_DevCamera link rows keyed by string. It adds two bulk deletes, one
 * by camera code and one by device store code, plus a filtered view-model list and a lookup of
 * store codes by AI box ID.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVMCDevCameraRepository : IRepositoryBase<TVMC_DevCamera>, IRepositoryBaseById<TVMC_DevCamera, string>
    {
        /// <summary>
        /// Removes the link rows of one camera code, reporting the result as a bool.
        /// </summary>
        Task<bool> DeleteBYCameraCode(string code);

        /// <summary>
        /// Removes the link rows of one device store code, reporting the result as a bool.
        /// </summary>
        Task<bool> DeleteBYDevStoreCode(string code);

        Task<IEnumerable<VmcDevCameraViewModel>> GetConditionAsync(VmcDevSearch searchModel);

        /// <summary>
        /// Returns the device store codes linked to the given AI box ID as plain strings.
        /// </summary>
        Task<List<string>> GetDevStoreCodeByAIBoxId(string AiBoxId);
    }
}
