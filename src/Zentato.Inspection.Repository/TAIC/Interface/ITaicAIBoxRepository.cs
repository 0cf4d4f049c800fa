/*
 * Repository contract for TaicAibox entities keyed by string, extending the generic bases with one
 * filtered list query.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.HumanTrafficCount;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxRepository : IRepositoryBase<TaicAibox>, IRepositoryBaseById<TaicAibox, string>
    {
        /// <summary>
        /// Returns AiBoxModel rows matching the fields of the search model.
        /// </summary>
        Task<IEnumerable<AiBoxModel>> GetList(AiBoxSearchModel searchModel);
    }
}
