/*
 * Queries TDEV_WebScadaDevSpot monitoring points in two ways. One is an EF expression filter. The
 * other is raw SQL that adds each point's box ID and box name from TDEV_Box. The SQL path appends
 * filters only for the search fields that are set and records the total match count on the search
 * model. It then pages the list in memory when pagination is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using MySqlConnector;
using Zentato.Inspection.Common;

namespace Zentato.Inspection.Repository
{
    public class TdevWebScadaDevSpotRepository : RepositoryBase<TDEV_WebScadaDevSpot, string>, ITdevWebScadaDevSpotRepository
    {
        public TdevWebScadaDevSpotRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }
        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public IEnumerable<TDEV_WebScadaDevSpot> GetByCondition(Expression<Func<TDEV_WebScadaDevSpot, bool>> expression)
        {
            // AsEnumerable does not run the query. The database is hit when the caller enumerates
            // the result, so the DbContext must still be alive at that point.
            return DbContext.Set<TDEV_WebScadaDevSpot>().Where(expression).AsEnumerable();
        }
        /// <summary>
        /// 分页根据条件查询监控设备
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TDEV_WebScadaDevSpotEndity>> GetConditionAsync(TdevWebScadaDevSpotSearchModel searchModel)
        {
            MySqlParameter[] parameters = new MySqlParameter[]{
                new MySqlParameter("Status", searchModel?.C_Status),
                new MySqlParameter("name", "%"+searchModel?.C_Name+"%"),
                new MySqlParameter("devCode", searchModel.C_DevCode),
                new MySqlParameter("Id " ,searchModel.C_ID)
            };
            StringBuilder sb = new StringBuilder();
            // The join is wrapped in a derived table so the filters below can use bare column
            // names. The box's C_ID and C_Name are renamed to C_BoxID and C_BoxName so they do not
            // clash with the spot's own C_ID and C_Name.
            sb.Append(@"select * from (
select w.*,b.C_ID as C_BoxID,b.C_Name as C_BoxName 
from TDEV_WebScadaDevSpot w
LEFT JOIN TDEV_Box b on (w.C_BoxNo=b.C_BoxNo)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sb.Append(" and C_Status=@Status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sb.Append(" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                sb.Append(" and C_DevCode=@devCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sb.Append(" and C_ID=@Id ");
            }
            // The sort is applied in SQL, before paging, so the pages follow I_Sort order.
            sb.Append(" order by I_Sort asc ");
            var list = DbContext.Database.GetList<TDEV_WebScadaDevSpotEndity>(sb.ToString(), parameters);
            // 记录总数
            searchModel.TotalCount = list.First() == null ? 0 : list.ToList().Count;
            // A list holding only a single null entry is treated as no match and replaced with
            // null.
            if (list.Count() == 1 && list.First() == null)
            {
                list = null;
            }
            // TotalCount was set above, before paging, so it counts all matches. Paging is done in
            // memory: with PageIndex 2 and PageSize 10, it skips 10 rows and takes rows 11 to 20.
            // When the list was set to null above, null is returned whether or not paging is on.
            return Task.FromResult(searchModel.IsPagination ? (list!=null? list.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize):null) : list);
        }
    }
}
