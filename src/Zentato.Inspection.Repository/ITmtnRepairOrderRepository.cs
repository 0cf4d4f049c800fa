/*
 * Declares the data contract for TMTN_RepairOrder rows keyed by string. It adds a record query
 * filtered by search model and license code, and per-store statistics over thirty days and twelve
 * months, plus a single RepairStatistics summary.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnRepairOrderRepository : IRepositoryBase<TMTN_RepairOrder>, IRepositoryBaseById<TMTN_RepairOrder, string>
    {
        Task<IEnumerable<TmtnRepairOrderRecordDetailViewMode>> GetRecordsConditionAsync(TmtnRepairOrderRecordSearchModel searchModel, string licenseCode);

        Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync(string storeCode);

        Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync(string storeCode);

        Task<RepairStatistics> GetRepairStatisticsAsync(string storeCode);


    }
}
