/*
 * Repository for TDEV_WebScada entities keyed by string, using only the data access inherited from
 * RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevWebScadaRepository : RepositoryBase<TDEV_WebScada, string>, ITdevWebScadaRepository
    {
        public TdevWebScadaRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
    }
}
