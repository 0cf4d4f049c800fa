/*
 * Declares the data contract for TMTN_DevOps rows keyed by string. It adds a search-model query
 * with image view models and per-store statistics over twelve months and thirty days.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRepository : IRepositoryBase<TMTN_DevOps>, IRepositoryBaseById<TMTN_DevOps, string>
    {
        Task<IEnumerable<TmtnDevOpsWithImageViewModel>> GetDevOpsWithImageAsync(TmtnDevOpsOrderSearchModel searchModel);

        Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync(string storeCode);

        Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// This and the next two queries share DevOpsItemSearchModel and the DevOpsFullScreenRecord
        /// result type, so a caller can merge their results into one list.
        /// </summary>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetDevOpsFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        Task<IEnumerable<DevOpsFullScreenRecord>> GetDevRepairFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);
        Task<IEnumerable<DevOpsFullScreenRecord>> GetISPRecordAsync(DevOpsItemSearchModel searchModel);


    }
}
