/*
 * Deletes the TMTN_DevOpsRecordApp rows tied to one inspection or maintenance record item with a
 * direct DELETE statement. All other operations come from RepositoryBase.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Common;

namespace Zentato.Inspection.Repository
{
    public class TmtnDevOpsRecordAppRepository : RepositoryBase<TMTN_DevOpsRecordApp, string>, ITmtnDevOpsRecordAppRepository
    {
        public TmtnDevOpsRecordAppRepository(InspectionDbContext dbContext)
            : base(dbContext)
        {
        }

        /// <summary>
        /// 根据保养或点巡检项目Id 删除数据
        /// </summary>
        /// <param name="recordItemId">点检保养项目ID</param>
        /// <returns>删除的行数</returns>
        public Task<int> DeleteByRecordItemIdAsync(Guid recordItemId)
        {
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("Id",recordItemId)
            };
            // The match is on C_DevOpsRecordCode, so every row sharing that item ID is removed in
            // one statement. An ID with no rows deletes nothing.
            string strsql = @"DELETE from TMTN_DevOpsRecordApp WHERE C_DevOpsRecordCode = @Id";
            var count = DbContext.Database.ExecuteSqlNoQuery(strsql, parameters);
            return Task.FromResult(count);
        }
    }
}
