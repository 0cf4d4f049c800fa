/*
 * Repository contract for TaicAiboxTemplate entities keyed by string, adding nothing beyond its
 * two generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxTemplateRepository : IRepositoryBase<TaicAiboxTemplate>, IRepositoryBaseById<TaicAiboxTemplate, string>
    {
    }
}
