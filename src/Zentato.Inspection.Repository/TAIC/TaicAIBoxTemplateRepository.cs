using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.TAIC.Interface;
using Microsoft.EntityFrameworkCore;

namespace Zentato.Inspection.Repository.TAIC
{
    /// <summary>
    /// Inherits all its data access from RepositoryBase and adds no queries of its own.
    /// </summary>
    public class TaicAIBoxTemplateRepository : RepositoryBase<TaicAiboxTemplate, string>, ITaicAIBoxTemplateRepository
    {
        public TaicAIBoxTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
