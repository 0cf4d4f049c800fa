/*
 * Repository for TDEV_WebScada keyed by string; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevWebScadaRepository : IRepositoryBase<TDEV_WebScada>, IRepositoryBaseById<TDEV_WebScada, string>
    {
    }
}
