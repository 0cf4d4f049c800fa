/*
 * Generic Entity Framework Core repositories over one InspectionDbContext. RepositoryBase<T> holds
 * the context and implements reads, staged writes and paging; RepositoryBase<T, TId> adds lookup
 * and delete by key. Create, CreateOneAsync, Update and Delete only stage changes, so a SaveAsync
 * call must follow them. RemoveAsync, RemoveRangeAsync, CreateRangeAsync and DeleteAsync save at
 * once, and because all saves go through the same context, each save also writes any other changes
 * pending on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// FindAsync is given the id as the key value, so TId must match the CLR type of the entity's
    /// primary key.
    /// </summary>
    public class RepositoryBase<T, TId> : RepositoryBase<T>, IRepositoryBaseById<T, TId> where T : class, new()
    {
        /// <summary>
        /// 构造方法中完成初始化
        /// </summary>
        /// <param name="context"></param>
        public RepositoryBase(InspectionDbContext DbContext) : base(DbContext)
        {
        }

        /// <summary>
        /// 根据Id获取实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<T> GetByIdAsync(TId id)
        {
            // FindAsync returns an entity the context already tracks with that key without
            // querying, otherwise queries; the result is null when no row matches.
            return await DbContext.FindAsync<T>(id);
        }

        /// <summary>
        /// 根据Id判断是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> IsExistAsync(TId id)
        {
            // Loads the whole entity just to test for it, and it stays tracked afterwards.
            return (await DbContext.FindAsync<T>(id)) != null;
        }

        /// <summary>
        /// 根据Id删除实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual async Task<bool> DeleteAsync(TId id)
        {
            // An unknown key returns false without saving. Otherwise the result is SaveAsync's,
            // which is true whenever SaveChangesAsync completes without throwing.
            T entity = await GetByIdAsync(id);
            if (entity != null)
            {
                DbContext.Remove(entity);
                return await SaveAsync();
            }
            return false;
        }
    }

    /// <summary>
    /// Every method works on the single context given at construction, so repositories built on the
    /// same context share its change tracker.
    /// </summary>
    public class RepositoryBase<T> : IRepositoryBase<T> where T : class, new()
    {
        /// <summary>
        /// 上下文
        /// </summary>
        public InspectionDbContext DbContext { get; set; }

        /// <summary>
        /// 构造方法中完成初始化
        /// </summary>
        /// <param name="DbContext"></param>
        public RepositoryBase(InspectionDbContext Context)
        {
            DbContext = Context;
        }

        /// <summary>
        /// 获取全部
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetAll()
        {
            // Returns the DbSet itself: nothing loads here, each enumeration runs a new tracked
            // query, and LINQ that callers apply through IEnumerable runs in memory, not in SQL.
            return DbContext.Set<T>();
        }

        /// <summary>
        /// 获取全部
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<T>> GetAllAsync()
        {
            // Loads the whole table into a list; the entities stay tracked, so edits to them are
            // saved by the next SaveAsync.
            return await DbContext.Set<T>().ToListAsync();
        }


        /// <summary>
        /// 根据条件获取
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public async Task<IEnumerable<T>> GetByConditionAsync(Expression<Func<T, bool>> expression)
        {
            // The filter is translated to SQL. AsNoTracking returns detached entities, so changes
            // to them must go through Update before saving.
            return await DbContext.Set<T>().Where(expression).AsNoTracking().ToListAsync();
        }

        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="entity"></param>
        public void Create(T entity)
        {
            // Reflection sets a public CreateTime property to local DateTime.Now when the type has
            // one, overwriting any value the caller set. Types without it are added unchanged.
            if (entity.GetType().GetProperties().Where(n => n.Name == "CreateTime").FirstOrDefault() != null)
            {
                entity.GetType().GetProperty("CreateTime")?.SetValue(entity, DateTime.Now, null);
            }
            // Only marked Added; no row is written until SaveAsync.
            DbContext.Add(entity);
        }
        public async Task CreateOneAsync(T entity)
        {
            if (entity.GetType().GetProperties().Where(n => n.Name == "CreateTime").FirstOrDefault() != null)
            {
                entity.GetType().GetProperty("CreateTime")?.SetValue(entity, DateTime.Now, null);
            }
            // AddAsync also only marks the entity Added, so SaveAsync is still required.
            await DbContext.AddAsync(entity);
        }

        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="entity"></param>
        public void Update(T entity)
        {
            // Attach begins tracking a detached entity, and Attach throws if another instance with
            // the same key is already tracked. Marking the entry Modified then flags every
            // property, so the save writes all columns, including ones left at default values.
            DbContext.Attach(entity);
            // 标记实体被修改
            DbContext.Entry(entity).State = EntityState.Modified;
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="entity"></param>
        public void Delete(T entity)
        {
            // Only marked Deleted; a SaveAsync call must follow.
            DbContext.Remove(entity);
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="entity"></param>
        public async Task<int> RemoveAsync(T entity)
        {
            DbContext.Remove(entity);
            // Returns 1 whenever SaveAsync reports true, which does not confirm that a row was
            // deleted.
            return await SaveAsync() ? 1 : 0;
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="entities"></param>
        public async Task<int> RemoveRangeAsync(IEnumerable<T> entities)
        {
            // A null sequence throws before anything is staged.
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }
            DbContext.RemoveRange(entities);
            // The result is the number of entities passed in, not rows affected; the sequence is
            // enumerated again to count it.
            return await SaveAsync() ? entities.Count() : 0;
        }

        /// <summary>
        /// 异步保存
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SaveAsync()
        {
            // SaveChangesAsync returns the number of rows written, so any completed save, even one
            // writing 0 rows, gives true; failures surface as exceptions.
            return await DbContext.SaveChangesAsync() >= 0;
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="entities"></param>
        public async Task<int> CreateRangeAsync(IEnumerable<T> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }
            DbContext.AddRange(entities);
            // Unlike SaveAsync, a save writing 0 rows returns 0, as an empty sequence does.
            // Otherwise the count of the passed sequence is returned.
            return await DbContext.SaveChangesAsync() > 0 ? entities.Count() : 0;
        }


        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="whereLambda">查询条件</param>
        /// <param name="ordering">排序</param>
        /// <param name="IsPagination">是否分页</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageSize">大小</param>
        /// <param name="isNoTracking">是否不跟踪</param>
        /// <returns></returns>
        public async Task<PageData<T>> GetPageAsync(Expression<Func<T, bool>> whereLambda, string ordering, bool IsPagination,
            int pageIndex, int pageSize, bool isNoTracking = true)
        {
                                
            // Filters first, then applies the ordering string through OrderByBatch. With
            // isNoTracking false, the loaded rows stay tracked for later updates.
            var entities = isNoTracking ? DbContext.Set<T>().AsNoTracking().Where(whereLambda)
                    .OrderByBatch(ordering) : DbContext.Set<T>().Where(whereLambda)
                    .OrderByBatch(ordering);

            // The count covers the whole filtered set before paging, so PageData carries the
            // total, not the page length.
            var count = await entities.CountAsync();
            // Without pagination, the full filtered and ordered list is returned with the same
            // total.
            if (!IsPagination)
                return new PageData<T>(count, await entities.ToListAsync());

            // pageIndex is 1-based: pageIndex 3 with pageSize 10 skips 20 rows and returns rows 21
            // to 30.
            entities = entities.Skip((pageIndex - 1) * pageSize).Take(pageSize);
            return new PageData<T>(count, await entities.ToListAsync());
        }
    }
}
