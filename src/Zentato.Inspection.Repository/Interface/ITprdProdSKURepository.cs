/*
 * Repository contract for TPRD_ProdSKU entities keyed by string, adding nothing beyond its two
 * generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITprdProdSKURepository : IRepositoryBase<TPRD_ProdSKU>, IRepositoryBaseById<TPRD_ProdSKU, string>
    {
    }
}
