/*
 * Repository contract for TSYS_Login entities keyed by string, adding nothing beyond its two
 * generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface IsysLoginRepository : IRepositoryBase<TSYS_Login>, IRepositoryBaseById<TSYS_Login, string>
    {
    }
}
