/*
 * Deletes the spot rows of a device store, and lists spot rows with the name of their spot. The
 * list can be filtered by store, spot code or id. Results are sorted newest first, counted onto
 * the search model and optionally paged in memory.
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
    public class TdevDevSpotRepository : RepositoryBase<TDEV_DevSpot, Guid>, ITdevDevSpotRepository
    {
        public TdevDevSpotRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
        /// <summary>
        /// Returns the count of deleted rows, matching the device code against C_DevStoreCode.
        /// </summary>
        public Task<int> DeleteByDevIdAsync(string devId)
        {
            var sqlParams = new MySqlParameter[]
                {
                new MySqlParameter("devId",devId)
            };
            var result = DbContext.Database.ExecuteSqlNoQuery("DELETE from TDEV_DevSpot WHERE C_DevStoreCode = @devId", sqlParams);
            return Task.FromResult(result);
        }

		public Task<IEnumerable<TdevDevSpotViewModel>> GetList(TdevDevSpotSearchModel searchModel)
		{
			var sqlParams = new MySqlParameter[]
			{
				new MySqlParameter("devStoreCode",searchModel.C_DevStoreCode),
				new MySqlParameter("spotCode",searchModel.C_SpotCode),
				new MySqlParameter("Id",searchModel.C_ID)
			};
			var sql = new StringBuilder();
			// The left join keeps device spots that have no TISP_Spot match, and their C_SpotName
			// is then null.
			sql.Append(@" SELECT * FROM (
SELECT ds.*,s.C_Name as C_SpotName FROM TDEV_DevSpot ds
LEFT JOIN TISP_Spot s ON (ds.C_SpotCode=s.C_Code)
) tab WHERE 1=1
");
			if(!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
				sql.Append(" AND C_DevStoreCode=@devStoreCode ");
            }
			if (!string.IsNullOrEmpty(searchModel.C_SpotCode))
			{
				sql.Append(" AND C_SpotCode=@spotCode ");
			}
			if (!string.IsNullOrEmpty(searchModel.C_ID))
			{
				sql.Append(" AND C_ID=@Id ");
			}
			sql.Append(" order by D_CreateOn desc ");

			IEnumerable<TdevDevSpotViewModel> result = DbContext.Database.GetList<TdevDevSpotViewModel>(sql.ToString(), sqlParams);
			// TotalCount holds the number of rows before paging.
			searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;

			// A zero count swaps in an empty list, so the caller never receives the raw
			// empty-result value.
			if (searchModel.TotalCount == 0)
			{
				result = new List<TdevDevSpotViewModel>();
			}
			// In-memory paging: a PageIndex of 2 with a PageSize of 5 returns rows 6 to 10.
			return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);


		}
	}
}
