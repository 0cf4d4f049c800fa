/*
 * Repository for TDEV_BoxTemplate keyed by string; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxTemplateRepository : IRepositoryBase<TDEV_BoxTemplate>, IRepositoryBaseById<TDEV_BoxTemplate, string>
    {
    }
}
