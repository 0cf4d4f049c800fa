/*
 * Declares the data contract for TDEV_DevStoreDoc rows keyed by string, adding one search-model
 * query, GetDevFile, that returns document view models.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreDocRepository : IRepositoryBase<TDEV_DevStoreDoc>, IRepositoryBaseById<TDEV_DevStoreDoc, string>
    {
        Task<IEnumerable<TdevDevStoreDocViewModel>> GetDevFile(TdevDevStoreDocSearchModel searchModel);
    }
}
