/*
 * Repository contract for TLGS_LargeScreen entities keyed by string that adds asynchronous reads
 * for large-screen display. It has a filtered view-model list and several statistics queries
 * scoped by a store or device code. Each query returns models rather than entities.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILGSLargeScreenRepository : IRepositoryBase<TLGS_LargeScreen>, IRepositoryBaseById<TLGS_LargeScreen, string>
    {
        Task<IEnumerable<LargeScreenViewModel>> GetConditionAsync(LargeScreenSearch searchModel);

        /// <summary>
        /// The 30-day and 7-day variants fix the period in the method itself, so they take only the
        /// store code.
        /// </summary>
        Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP30DaysStatistics(string DevStoreCode);

        Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP7DaysStatistics(string DevStoreCode);

        /// <summary>
        /// These three per-day statistics methods take the day count as a parameter instead of
        /// fixing it, and share the DaysStatusStatistics result type.
        /// </summary>
        Task<IEnumerable<DaysStatusStatistics>> DevOpsDaysStatistics(string DevStoreCode, int days);

        Task<IEnumerable<DaysStatusStatistics>> RepairOrderDaysStatistics(string DevStoreCode, int days);

        Task<IEnumerable<DaysStatusStatistics>> ISPDaysStatistics(string DevStoreCode, int days);

        /// <summary>
        /// The two pie methods take a device code and a month count and return a single
        /// RepairStatistics aggregate rather than a list.
        /// </summary>
        Task<RepairStatistics> GeDevOpsStatisticsMonthPieAsync(string devCode, int months);

        Task<RepairStatistics> GeRepairOrderStatisticsMonthPieAsync(string devCode, int months);
    }
}
