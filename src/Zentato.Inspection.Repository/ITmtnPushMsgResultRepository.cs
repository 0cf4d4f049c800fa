/*
 * Declares the data contract for TMTN_PushMsgResult rows keyed by string. It adds a search-model
 * list query, a count query that returns DevAlarmCount, and a status update by message code and
 * user id that reports a bool.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnPushMsgResultRepository : IRepositoryBase<TMTN_PushMsgResult>, IRepositoryBaseById<TMTN_PushMsgResult, string>
    {
        Task<IEnumerable<TMTN_PushMsgResultModel>> GetConditionAsync(TmtnPushMsgResultSearchModel searchModel);
          
        Task<DevAlarmCount> GetPushMsgResultContentAsync(TmtnPushMsgResultSearchModel searchModel);

        Task<bool> UpdateStatus(string msgCode, string Status, string userId);

    }
}
