/*
 * Declares the data contract for TSYS_Message rows keyed by string. It adds a status update by id
 * that accepts a nullable int status and reports a bool, plus a search-model list query and a
 * runtime count query returning DevAlarmCount.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITsysMessageRepository : IRepositoryBase<TSYS_Message>, IRepositoryBaseById<TSYS_Message, string>
    {
        Task<bool> UpdateMsgStatus(string id, int? msgStatus);

        Task<IEnumerable<TsysMessageViewModel>> GetList(TsysMessageSearchModel searchModel);

        Task<DevAlarmCount> GetMsgDevRunTimeAsync(TsysMessageSearchModel searchModel);

    }
}
