/*
 * Relies entirely on RepositoryBase, typed for TPRD_ProdSKU with a string key rather than a Guid,
 * and adds no members of its own.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository
{
    public class TprdProdSKURepository : RepositoryBase<TPRD_ProdSKU, string>, ITprdProdSKURepository
    {
        public TprdProdSKURepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
