/*
 * Handles operation-account rows of a device store with raw SQL. It can remove every such row of
 * one store, and it can list the configuration groups those rows belong to. Each listed group gets
 * a readable label that spans its earliest and latest creation time. Both methods run
 * synchronously and return completed tasks.
 */
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TdevDevOpeAccountRepository : RepositoryBase<TDEV_DevOpeAccount, Guid>, ITdevDevOpeAccountRepository
    {
        public TdevDevOpeAccountRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
        /// <summary>
        /// Returns the number of rows deleted, matching the device code against C_DevStoreCode.
        /// </summary>
        public Task<int> DeleteByDevIdAsync(string devId)
        {
             var sqlParams = new MySqlParameter[]
             {
                new MySqlParameter("devId",devId)
        };
            var result = DbContext.Database.ExecuteSqlNoQuery("DELETE from TDEV_DevOpeAccount WHERE C_DevStoreCode = @devId", sqlParams);
            return Task.FromResult(result);
        }

		public Task<List<DevOpeAccountConfigSelect>> GetDevOpeAccountConfigSelectAsync(TdevDevOpeAccountSearchModel searchModel)
		{
			// Dates are sent as yyyy-MM-dd strings, and a missing date becomes a null parameter
			// value.
			var sqlParams = new MySqlParameter[]
				{
					new MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
					new MySqlParameter("Start",searchModel.D_Start?.ToString("yyyy-MM-dd")),
					new MySqlParameter("End",searchModel.D_End?.ToString("yyyy-MM-dd")),
			};
			var sql = new StringBuilder();
			// The label joins the earliest and latest creation times, to the minute, with 至. The
			// inner join to the distinct codes drops rows whose config code is NULL.
			sql.Append(@"SELECT
		t1.C_DevOpeAccountConfigCode AS code,
        CONCAT(date_format(MIN(t1.D_CreateOn), '%Y-%m-%d %H:%i'),' 至 ',date_format(MAX(t1.D_CreateOn), '%Y-%m-%d %H:%i')) as name
	FROM
		TDEV_DevOpeAccount t1
	INNER JOIN (
		SELECT DISTINCT C_DevOpeAccountConfigCode FROM TDEV_DevOpeAccount
) t2 ON t1.C_DevOpeAccountConfigCode = t2.C_DevOpeAccountConfigCode
WHERE 1=1
");
			if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
			{
				sql.Append(" and t1.C_DevStoreCode=@DevStoreCode ");
			}
			// The date range is applied only when both ends are given. It compares the first 10
			// characters of D_CreateOn, so both end days are inclusive.
			if (searchModel.D_Start != null && searchModel.D_End != null)
			{
				sql.Append(" and LEFT (t1.D_CreateOn,10)>=@Start and LEFT (t1.D_CreateOn,10)<=@End ");
			}

			// Grouping by config code gives one entry per group, and the group with the most
			// recent row comes first.
			sql.Append(@"	
	GROUP BY t1.C_DevOpeAccountConfigCode
    order by MAX(t1.D_CreateOn) desc ");
			var result = DbContext.Database.SqlQuery<DevOpeAccountConfigSelect>(sql.ToString(), sqlParams).ToList();
			return Task.FromResult(result);
		}
	}
}
