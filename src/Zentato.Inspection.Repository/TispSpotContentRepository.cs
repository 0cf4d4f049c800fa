/*
 * Handles the link rows that tie spots to content items, on top of the generic Guid-keyed
 * repository base. One method lists a spot's content items by joining through the link table with
 * raw SQL. The other two remove link rows, either by an arbitrary predicate through EF Core or by
 * spot code through raw SQL. All three reach the database through the DbContext property.
 */
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MySqlConnector;

namespace Zentato.Inspection.Repository
{
    public class TispSpotContentRepository : RepositoryBase<TISP_SpotContent, Guid>, ITispSpotContentRepository
    {
        public TispSpotContentRepository(InspectionDbContext dbContext)
            : base(dbContext)
        {

        }

        /// <summary>
        /// 根据景区ID查询所有项列表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IEnumerable<TISP_Content> GetBySpotCodeAsync(Guid id)
        {
            // The parameter name Id must match the @Id placeholder in the SQL; the spot id is
            // compared against C_SpotCode, not a Guid key column.
            var parms = new[] { new MySqlParameter("Id", id) };
            // Content rows are returned only when a link row C ties them to this spot and spot B
            // with that code also exists; results are ordered by I_Sort ascending.
            return this.DbContext.Database.SqlQuery<TISP_Content>("select A.* from TISP_Content A, TISP_Spot B ,TISP_SpotContent C WHERE A.C_ID = C.C_ContentCode AND B.C_Code = C.C_SpotCode AND C.C_SpotCode = @Id order by A.I_Sort asc", parms);
        }

        /// <summary>
        /// 根据条件查询项
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public Task DeleteByConditionAsync(Expression<Func<TISP_SpotContent, bool>> expression)
        {
            // ExecuteDeleteAsync sends one DELETE to the database without loading entities or
            // needing SaveChanges, so already tracked instances are not updated; its row count is
            // hidden by the plain Task.
            return DbContext.Set<TISP_SpotContent>().Where(expression).ExecuteDeleteAsync();
        }

        /// <summary>
        /// 通过景区ID删除所有项
        /// </summary>
        /// <param name="spotId"></param>
        /// <returns></returns>
        public Task<int> DeleteBySpotIdAsync(Guid spotId)
        {
            var parms = new[] { new MySqlParameter("Id", spotId) };
            // The statement runs synchronously and finishes before the method returns.
            var result = this.DbContext.Database.ExecuteSqlNoQuery("DELETE from TISP_SpotContent WHERE C_SpotCode = @Id", parms);
            // Task.FromResult wraps the already computed value, so callers get a task that is
            // complete at once.
            return Task.FromResult(result);
        }
    }
}
