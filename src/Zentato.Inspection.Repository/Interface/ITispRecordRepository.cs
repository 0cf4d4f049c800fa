/*
 * Inspection record repository keyed by Guid. It declares record search and detail queries,
 * per-user and all-user spot record lists, and today's done and not-done counts. It also declares
 * dashboard statistics over 30 days, 7 days, today and 12 months. Six of the count and statistics
 * queries come in pairs: one overload without a store code and one taking a storeCode.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispRecordRepository : IRepositoryBase<TISP_Record>, IRepositoryBaseById<TISP_Record, Guid>
    {
        Task<IEnumerable<TispRecordDetailViewModel>> GetRecordsConditionAsync(TispRecordSearchModel searchModel);
        Task<TispRecordViewModel> GetRecordAsync(Guid id);
        Task<IEnumerable<AllSpotRecordWithDevViewModel>> GetAllSpotRecordAsync(AllSpotRecordSearchModel searchModel);
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserSpotRecordAsync(UserSpotRecordSearchModel searchModel);
        /// <summary>
        /// The per-user counts take both a user id and a store code, so the same user is counted
        /// per store.
        /// </summary>
        Task<int> GetUserTodaySpotRecordCountAsync(Guid id, string storeCode);
        Task<int> GetUserTodayNotSpotRecordCountAsync(Guid id, string storeCode);
        /// <summary>
        /// Parameterless overload; its storeCode twin is declared further down.
        /// </summary>
        Task<int> GetAllTodayNotSpotRecordCountAsync();
        Task<IEnumerable<AllSpotRecordViewModel>> GetUsersTodaySpotRecordsAsync();
        Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync();
        Task<IEnumerable<AlarmRecovery7DaysStatistics>> GetAlarmRecovery7DaysStatisticsAsync();
        /// <summary>
        /// Returns today's split into normal and abnormal as decimals.
        /// </summary>
        Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync();
        Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync();
        Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync();
        /// <summary>
        /// The all-users done count exists only in a store-scoped form.
        /// </summary>
        Task<int> GetAllTodaySpotRecordCountAsync(string storeCode);
        Task<int> GetAllTodayNotSpotRecordCountAsync(string storeCode);
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodaySpotRecordsAsync(Guid id, string storeCode);
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodayNotSpotRecordsAsync(Guid id, string storeCode);
        /// <summary>
        /// Store-scoped overloads of the statistics queries declared above without parameters.
        /// </summary>
        Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync(string storeCode);
        Task<IEnumerable<AlarmRecovery7DaysStatistics>> GetAlarmRecovery7DaysStatisticsAsync(string storeCode);
        Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync(string storeCode);
        Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync(string storeCode);
        Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync(string storeCode);
    }
}
