/*
 * Repository contract for TaicAiboxMigrate entities keyed by string, adding nothing beyond its two
 * generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxMigrateRepository : IRepositoryBase<TaicAiboxMigrate>, IRepositoryBaseById<TaicAiboxMigrate, string>
    {
    }
}
