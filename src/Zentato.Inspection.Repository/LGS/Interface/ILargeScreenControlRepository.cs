/*
 * Repository contract for TLGS_LargeScreenControl entities keyed by string that adds a filtered
 * view-model query and a bulk delete by the owning large screen's code.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILargeScreenControlRepository : IRepositoryBase<TLGS_LargeScreenControl>, IRepositoryBaseById<TLGS_LargeScreenControl, string>
    {
        /// <summary>
        /// Deletes by the large-screen code rather than by this entity's own key, and reports the
        /// outcome as a bool.
        /// </summary>
        Task<bool> DeleteByLargeScreenCodeAsync(string largeScreenCode);

        Task<IEnumerable<LargeScreenControlViewModel>> GetConditionAsync(LargeScreenControlSearch searchModel);
    }
}
