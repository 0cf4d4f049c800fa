/*
 * Repository contract for TLGS_LargeScreenTemplate entities keyed by string, extending the generic
 * bases with one filtered query.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface IlgsLargeScreenTemplateRepository : IRepositoryBase<TLGS_LargeScreenTemplate>, IRepositoryBaseById<TLGS_LargeScreenTemplate, string>
    {
        /// <summary>
        /// Returns template view models matching the fields of the search model.
        /// </summary>
        Task<IEnumerable<LGS_LargeScreenTemplateViewModel>> GetConditionAsync(LargeScreenTemplateSearch searchModel);
    }
}
