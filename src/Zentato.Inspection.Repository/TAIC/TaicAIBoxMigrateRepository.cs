/*
 * Provides the generic repository operations for AI box migrate entities keyed by string, adding
 * nothing beyond the base class.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.TAIC.Interface;
using Microsoft.EntityFrameworkCore;

namespace Zentato.Inspection.Repository.TAIC
{
    public class TaicAIBoxMigrateRepository : RepositoryBase<TaicAiboxMigrate, string>, ITaicAIBoxMigrateRepository
    {
        public TaicAIBoxMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
