/*
 * Repository contract for TLGS_ImageLibrary entities keyed by string, adding nothing beyond its
 * two generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface IImageLibraryRepository : IRepositoryBase<TLGS_ImageLibrary>, IRepositoryBaseById<TLGS_ImageLibrary, string>
    {
    }
}
