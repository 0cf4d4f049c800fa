/*
 * Gives TDEV_BoxDevSpot entities, keyed by string, the generic data access of RepositoryBase over
 * the shared InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevBoxDevSpotRepository : RepositoryBase<TDEV_BoxDevSpot, string>, ITdevBoxDevSpotRepository
    {
        public TdevBoxDevSpotRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
    }
}
