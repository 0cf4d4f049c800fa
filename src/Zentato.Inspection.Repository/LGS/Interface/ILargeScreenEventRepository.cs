/*
 * Declares the repository contract for TLGS_LargeScreenEvent: the shared base operations and the
 * string-keyed by-id operations, plus an async filtered query that yields
 * LargeScreenEventViewModel items and an async status update by id that returns a bool.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILargeScreenEventRepository : IRepositoryBase<TLGS_LargeScreenEvent>, IRepositoryBaseById<TLGS_LargeScreenEvent, string>
    {
        Task<IEnumerable<LargeScreenEventViewModel>> GetConditionAsync(LargeScreenEventSearch searchModel);

        Task<bool> UpdateLargeScreenEventStatusBYId(string Id, string status);
    }
}
