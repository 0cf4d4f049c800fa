/*
 * Repository contract for TMTN_AlarmHandleRecord entities keyed by string, adding one list query
 * that returns view models.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 报警处理记录仓储接口
    /// </summary>
    public interface ITmtnAlarmOrderRecordRepository : IRepositoryBase<TMTN_AlarmHandleRecord>, IRepositoryBaseById<TMTN_AlarmHandleRecord, string>
    {
        /// <summary>
        /// Takes the same AlarmOrderSearchModel type that the alarm order repository uses,
        /// filtering handling records by it.
        /// </summary>
        Task<IEnumerable<AlarmOrderRecordViewModel>> GetAlarmOrderRecordList(AlarmOrderSearchModel searchModel);
    }
}
