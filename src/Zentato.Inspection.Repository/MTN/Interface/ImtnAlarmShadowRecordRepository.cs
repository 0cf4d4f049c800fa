/*
 * Repository contract for TMTN_AlarmShadowRecord entities keyed by string, adding one filtered
 * list query.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 报警录像记录仓储接口
    /// </summary>
    public interface ImtnAlarmShadowRecordRepository : IRepositoryBase<TMTN_AlarmShadowRecord>, IRepositoryBaseById<TMTN_AlarmShadowRecord, string>
    {
        /// <summary>
        /// Returns AlarmShadowRecordModel rows selected by the fields of the search model.
        /// </summary>
        Task<IEnumerable<AlarmShadowRecordModel>> GetList(AlarmShadowRecordSearch searchModel);
    }
}
