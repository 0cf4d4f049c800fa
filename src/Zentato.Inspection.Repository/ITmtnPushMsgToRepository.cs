/*
 * Declares the data contract for TMTN_PushMsgTo rows keyed by string. It adds recipient lookups by
 * device store and message type, deletes by device and person that return int counts, and
 * per-store and per-user recipient views. It also has a push operation with the same signature as
 * IPushMsgRepository.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnPushMsgToRepository : IRepositoryBase<TMTN_PushMsgTo>, IRepositoryBaseById<TMTN_PushMsgTo, string>
    {

        Task<IEnumerable<TSYS_User>> GetPushMsgUserByAsync(string devStoreCode, string msgTypeCode);

        Task<int> DeleteByDevPersonIdAsync(string devId, string personId);

        /// <summary>
        /// Same return type as the single-person delete, but takes several persons as one string.
        /// </summary>
        Task<int> DeleteByDevPersonIdMultipleAsync(string devId, string personStr);

        Task<IEnumerable<TmtnPushMsgToUserViewModel>> GetPushMsgToUsersByAsync(string devStoreCode);

        Task<TmtnUserPushMsgToViewModel> GetPushMsgTosByAsync (string devStoreCode, string userCode);

        Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel);
    }
}
