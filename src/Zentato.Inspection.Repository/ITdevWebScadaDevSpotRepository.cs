/*
 * Declares the data contract for TDEV_WebScadaDevSpot rows keyed by string. It adds a synchronous
 * expression filter beside the inherited async one, and a search-model query returning
 * TDEV_WebScadaDevSpotEndity items rather than the entity type.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevWebScadaDevSpotRepository : IRepositoryBase<TDEV_WebScadaDevSpot>, IRepositoryBaseById<TDEV_WebScadaDevSpot, string>
    {
        IEnumerable<TDEV_WebScadaDevSpot> GetByCondition(Expression<System.Func<TDEV_WebScadaDevSpot, bool>> expression);

        Task<IEnumerable<TDEV_WebScadaDevSpotEndity>> GetConditionAsync(TdevWebScadaDevSpotSearchModel searchModel);
    }
}
