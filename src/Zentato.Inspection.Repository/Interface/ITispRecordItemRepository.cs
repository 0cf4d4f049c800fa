/*
 * Declares queries over inspection record items keyed by Guid. They cover paged alarm and
 * alarm-recovery lists with matching counts, alarm lookups by item or by QR code and store, and
 * weekly fire-safety report data for a date range and store. They also cover a hidden-danger
 * rectification form, work-order data and per-record item lists. The paged members take a
 * TispRecordAlarmSearchModel and return PageData, and the count members take the same model. The
 * six members from GetListByC_ID on are synchronous and return a List or a single model directly.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    /// <summary>
    /// 巡检记录表项仓储接口
    /// </summary>
    public interface ITispRecordItemRepository : IRepositoryBase<TISP_RecordItem>, IRepositoryBaseById<TISP_RecordItem, Guid>
    {
        Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordListAsync(TispRecordAlarmSearchModel searchModel);

        Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecoveryRecordsAsync(TispRecordAlarmSearchModel searchModel);

        /// <summary>
        /// Count query taking the same search model as the alarm lists, so a list and its total can
        /// be built from one set of criteria.
        /// </summary>
        Task<int> GetAlarmRecordsCountAsync(TispRecordAlarmSearchModel searchModel);

        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByRecordItemIdAsync(Guid itemId);

        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetNewRecordByQRCodeAsync(string QRCode, string storeCode);

        /// <summary>
        /// The three weekly fire report queries share a start, end and store code triple and each
        /// return a sequence.
        /// </summary>
        Task<IEnumerable<FirePreventionWeekRecordViewModel>> GetFirePreventionWeekRecordAsync(DateTime start, DateTime end, string storeCode);

        Task<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>> GetFireFightingFacilitiesAsync(DateTime start, DateTime end, string storeCode);

        Task<IEnumerable<FireInspectionRecordViewModel>> GetFireInspectionRecordAsync(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// Returns a single form object for the range and store rather than a sequence.
        /// </summary>
        Task<HiddenDangerRectificationAcceptanceFormViewModel> HiddenDangerRectificationAcceptanceForm(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// Adds a device code to the usual start, end and store triple.
        /// </summary>
        Task<IEnumerable<InspectionWorkOrderModel>> GetInspectionWorkOrderAsync(DateTime start, DateTime end, string storeCode, string devCode);

        /// <summary>
        /// Takes a content id and a spot id rather than a search model, unlike the other count
        /// members.
        /// </summary>
        Task<int> GetContentAlarmCout(Guid contentId, Guid spotId);

        Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordsConditionAsync(Guid recordId);

        /// <summary>
        /// Returns one record's items nested as a list of lists rather than one flat list.
        /// </summary>
        Task<List<List<TispRecordItemDetailViewModel>>> GetRecordItemsByRecordIdAsync(Guid recordId);

        Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordsAsync(TispRecordAlarmSearchModel searchModel);

        Task<int> GetAlarmRecoveryRecordsCountAsync(TispRecordAlarmSearchModel searchModel);

        Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordItemByIdAsync(Guid id);

        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByQRCodeAsync(string QRCode, string storeCode);

        /// <summary>
        /// From here on, the members return List or a single model directly instead of a Task.
        /// </summary>
        List<TispRecordItemDetailViewModel> GetListByC_ID(Guid C_ID);

        List<TispRecordItemDetailViewModel> GetListBySpaceId(Guid spaceId);

        List<TispRecordItemDetailViewModel> GetModelByIdOrCode(Guid C_ID, string C_RecordCode);

        /// <summary>
        /// Same id-or-code lookup as above, narrowed to the given list of spot content codes.
        /// </summary>
        List<TispRecordItemDetailViewModel> GetModelByIdOrCodeAndContentCode(Guid C_ID, string C_RecordCode, List<string> C_SpotContentCode);

        TispRecordItemDetailViewModel GetModelById(Guid itemId);

        /// <summary>
        /// Takes a list of ids, an integer alarm level and a record code together.
        /// </summary>
        List<TispRecordItemAlarmDetailViewModel> GetRecordIdBycIdListAndParams(List<Guid> C_Id, int alarmLevel, string recordCode);
    }
}
