/*
 * Gives TDEV_BoxTemplate entities, keyed by string, the generic data access of RepositoryBase over
 * InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public class TdevBoxTemplateRepository : RepositoryBase<TDEV_BoxTemplate, string>, ITdevBoxTemplateRepository
    {
        public TdevBoxTemplateRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
    }
}
