/*
 * Repository contract for TMTN_AlarmOrder entities keyed by string. It adds a filtered view-model
 * list and two statistics overloads that both return a RepairStatistics aggregate.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 报警工单仓储接口
    /// </summary>
    public interface ITmtnAlarmOrderRepository : IRepositoryBase<TMTN_AlarmOrder>, IRepositoryBaseById<TMTN_AlarmOrder, string>
    {
        Task<IEnumerable<AlarmOrderViewModel>> GetAlarmOrderList(AlarmOrderSearchModel searchModel);

        /// <summary>
        /// The overloads differ in scope: this one takes only a store code, while the next takes a
        /// device code plus a month count.
        /// </summary>
        Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode);

        /// <summary>
        /// The month count sets how many months the aggregate covers for the given device code.
        /// </summary>
        Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string devCode, int months);
    }
}
