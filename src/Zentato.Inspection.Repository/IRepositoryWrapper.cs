/*
 * Exposes the user repository through a single read-only property for callers that reach it
 * through the wrapper.
 */
namespace Zentato.Inspection.Repository
{
    public interface IRepositoryWrapper
    {
     

        ITsysUserRepository TsysUserRepository { get; }
    }
}
