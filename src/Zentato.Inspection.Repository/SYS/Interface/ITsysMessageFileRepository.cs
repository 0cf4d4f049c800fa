/*
 * Repository contract for TSYS_MessageFile entities keyed by string, adding a multi-ID delete and
 * a filtered view-model list.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface ITsysMessageFileRepository : IRepositoryBase<TSYS_MessageFile>, IRepositoryBaseById<TSYS_MessageFile, string>
    {
        /// <summary>
        /// Deletes the listed IDs within a message code, reporting the result as a bool.
        /// </summary>
        Task<bool> DeleteMultitByID(List<string> IdList, string messageCode);

        Task<IEnumerable<MessageFileViewModel>> GetList(TsysMessageFileSearchModel searchModel);
    }
}
