/*
 * Declares lookup, existence check and delete by key for entity T with key type TId.
 * RepositoryBase<T, TId> implements them through the context's FindAsync.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface IRepositoryBaseById<T, TId>
    {
        Task<T> GetByIdAsync(TId id);

        Task<bool> IsExistAsync(TId id);

        /// <summary>
        /// 根据Id删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> DeleteAsync(TId id);
    }
}
