/*
 * Declares the generic data-access contract shared by every repository here. It covers full and
 * filtered reads, and staging methods (Create, CreateOneAsync, Update, Delete) that need a later
 * SaveAsync. It also covers methods that save at once and return counts, plus one filtered,
 * ordered page query returning PageData.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface IRepositoryBase<T>
    {
        IEnumerable<T> GetAll();

        Task<IEnumerable<T>> GetAllAsync();

        Task<IEnumerable<T>> GetByConditionAsync(Expression<Func<T, bool>> expression);

        void Create(T entity);

        Task CreateOneAsync(T entity);

        void Update(T entity);

        void Delete(T entity);

        Task<int> RemoveAsync(T entity);

        Task<int> RemoveRangeAsync(IEnumerable<T> entities);

        Task<bool> SaveAsync();

        Task<int> CreateRangeAsync(IEnumerable<T> entities);

        Task<PageData<T>> GetPageAsync(Expression<Func<T, bool>> whereLambda, string ordering, bool IsPagination,
            int pageIndex, int pageSize, bool isNoTracking = true);
    }
}
