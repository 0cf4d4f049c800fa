/*
 * Repository for TDEV_BoxDevSpot keyed by string; it has only inherited members.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxDevSpotRepository : IRepositoryBase<TDEV_BoxDevSpot>, IRepositoryBaseById<TDEV_BoxDevSpot, string>
    {
    }
}
