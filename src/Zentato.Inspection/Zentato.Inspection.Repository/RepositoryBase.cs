using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 仓库基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RepositoryBase<T, TId> : IRepositoryBase<T>, IRepositoryBaseById<T, TId> where T : class
    {
        public InspectionDbContext DbContext { get; set; }
        private readonly DbSet<T> _dbSet;

        public RepositoryBase(InspectionDbContext dbContext)
        {
            this.DbContext = dbContext;
            this._dbSet = dbContext.Set<T>();
        }
        #region 实现接口定义的方法
        /// <summary>
        /// 同步创建实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        public void Create(T entity)
        {
            //增加数据
            DbContext.Set<T>().Add(entity);


        }
        public async Task CreateOneAsync(T entity)
        {
            //增加数据
            await DbContext.Set<T>().AddAsync(entity);

        }
        /// <summary>
        /// 同步删除实体--单一删除
        /// </summary>
        /// <param name="entity">数据实体</param>
        public void Delete(T entity)
        {

            DbContext.Set<T>().Remove(entity);
        }

        /// <summary>
        /// 异步删除单一实体
        /// </summary>
        /// <param name="entity">数据实体</param>
        /// <returns></returns>
        public async Task<int> RemoveAsync(T entity)
        {
            _dbSet.Remove(entity);
            return await DbContext.SaveChangesAsync();//返回受影响记录数
        }

        /// <summary>
        /// 异步删除批量实体
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public async Task<int> RemoveRangeAsync(IEnumerable<T> entities)
        {
            _dbSet.RemoveRange(entities);
            return await DbContext.SaveChangesAsync();//返回受影响记录数
        }

        /// <summary>
        /// 查询所有数据 同步
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetAll()
        {
            return DbContext.Set<T>().AsEnumerable();
        }

        /// <summary>
        /// 异步查询所有数据
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<T>> GetAllAsync()
        {
            return Task.FromResult(DbContext.Set<T>().AsEnumerable());
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public Task<IEnumerable<T>> GetByConditionAsync(Expression<Func<T, bool>> expression)
        {
            return Task.FromResult(DbContext.Set<T>().Where(expression).AsEnumerable());
        }

        /// <summary>
        /// 根据Id查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<T> GetByIdAsync(TId id)
        {
            return await DbContext.Set<T>().FindAsync(id);
        }

        /// <summary>
        /// 根据Id单一删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> DeleteAsync(TId id)
        {
            var entity = await GetByIdAsync(id);
            DbContext.Set<T>().Remove(entity);
            return await SaveAsync(); //需要提交事务
        }

        /// <summary>
        /// 检查Id是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> IsExistAsync(TId id)
        {
            return await DbContext.Set<T>().FindAsync(id) != null ? true : false;
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        /// <returns></returns>
        public async Task<bool> SaveAsync()
        {
            return await DbContext.SaveChangesAsync() > 0;
        }

        public void Update(T entity)
        {
            DbContext.Set<T>().Update(entity);
        }

        #endregion

        #region 自定义方法
        /// <summary>
        /// 新增批量
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public virtual async Task<int> CreateRangeAsync(IEnumerable<T> entities)
        {
            await DbContext.Set<T>().AddRangeAsync(entities);
            return await DbContext.SaveChangesAsync();
        }


        /// <summary>
        /// 查询分页数据并返回分页实体
        /// </summary>
        /// <param name="whereLambda">where条件</param>
        /// <param name="ordering">排序</param>
        /// <param name="pageIndex">页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="isNoTracking">是否需要AsNoTracking</param>
        /// <returns>返回分页实体</returns>
        public async Task<PageData<T>> GetPageAsync(Expression<Func<T, bool>> whereLambda, string ordering, bool IsPagination, int pageIndex, int pageSize, bool isNoTracking = true)
        {
           
            if (string.IsNullOrEmpty(ordering))
            {
                ordering = "TD_CreateOn";
            }
            var data = _dbSet.OrderByBatch<T>(ordering);

            if (whereLambda != null)
                data = isNoTracking ? data.Where(whereLambda).AsNoTracking() : data.Where(whereLambda);

            return new PageData<T>

            {
                Totals = await data.CountAsync(),
                Rows = IsPagination == true ? await data.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToListAsync() : await data.ToListAsync()

            };
        }
        #endregion
    }
}
