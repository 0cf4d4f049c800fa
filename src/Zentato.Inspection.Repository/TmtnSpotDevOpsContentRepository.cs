/*
 * Manages the links between a monitoring spot and its maintenance content items in
 * TMTN_SpotDevOpsContent. One method deletes all of a spot's link rows through raw SQL. The other
 * follows those links from a spot code to the TMTN_DevOpsContent rows.
 */
using MySqlConnector;
using System;
using System.Collections.Generic;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    ///  监控点运维内容表仓储实现
    /// </summary>
    public class TmtnSpotDevOpsContentRepository : RepositoryBase<TMTN_SpotDevOpsContent, Guid>, ITmtnSpotDevOpsContentRepository
    {
        public TmtnSpotDevOpsContentRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }

        /// <summary>
        /// 根据监控点编码删除
        /// </summary>
        /// <param name="spotId"></param>
        /// <returns></returns>
        public Task<int> DeleteBySpotIdAsync(string spotId)
        {
            var param = new MySqlParameter[]
            {
                new MySqlParameter("Id", spotId),
            };
            // Removes every link row whose C_SpotCode matches and returns the affected row count,
            // which is 0 when the spot had no links; the content rows themselves stay as they are.
            var number = DbContext.Database.ExecuteSqlNoQuery(@"DELETE from TMTN_SpotDevOpsContent WHERE C_SpotCode = @Id", param);
            return Task.FromResult(number);
        }

        /// <summary>
        /// 根据监控点获取维保内容 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IEnumerable<TMTN_DevOpsContent> GetBySpotCodeAsync(string id)
        {
            //创建参数数组来构造sql语句
            var param = new MySqlParameter[]
            {
                new MySqlParameter("Id", id),
            };
            // The inner join through TISP_Spot means that links whose spot code has no spot row
            // return nothing; results are sorted by I_Sort ascending.
            var list = DbContext.Database.SqlQuery<TMTN_DevOpsContent>(@"select A.* from TMTN_DevOpsContent A, TISP_Spot B ,TMTN_SpotDevOpsContent C WHERE A.C_ID = C.C_DevOpsContentCode AND B.C_Code = C.C_SpotCode AND C.C_SpotCode = @Id order by A.I_Sort asc", param);
            return list;
        }
    }
}
