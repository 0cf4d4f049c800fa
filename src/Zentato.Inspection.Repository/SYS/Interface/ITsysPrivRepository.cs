/*
 * Repository contract for TSYS_Priv entities keyed by string. It mixes synchronous and
 * asynchronous reads for single entities and for parent–child privilege trees.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface ITsysPrivRepository : IRepositoryBase<TSYS_Priv>, IRepositoryBaseById<TSYS_Priv, string>
    {
        /// <summary>
        /// Synchronous single-entity lookup by code.
        /// </summary>
        TSYS_Priv GetPrivEntity(string code);

        /// <summary>
        /// Synchronous list filtered by parent code, name and status.
        /// </summary>
        List<TsysPrivTreeModel> GetAllPrivList(string ParentCode, string name, string status);

        Task<List<TsysPrivTreeModel>> GetPrivTree(TsysPrivSearch model);

        /// <summary>
        /// Takes an existing list of tree models along with the search model and returns the child
        /// nodes as a new list.
        /// </summary>
        List<TsysPrivTreeModel> GetChildren(TsysPrivSearch model, List<TsysPrivTreeModel> list);
    }
}
