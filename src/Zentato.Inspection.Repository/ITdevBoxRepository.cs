/*
 * Declares the data contract for TDEV_Box rows keyed by string, adding one search-model query that
 * returns TdevBoxViewModel items.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxRepository : IRepositoryBase<TDEV_Box>, IRepositoryBaseById<TDEV_Box, string>
    {
        Task<IEnumerable<TdevBoxViewModel>> GetConditionAsync(TdevBoxSearchModel searchModel);


    }
}
