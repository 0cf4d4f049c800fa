/*
 * Reads, counts and deletes spot-to-user assignments in TISP_SpotUser with raw MySQL statements,
 * joining the user, spot and store tables to add display names. Some lookups return flat view
 * models. Others group rows in memory per store or per spot, and the paging methods then skip and
 * take whole groups. Every method does its work synchronously and wraps the result in a completed
 * Task, so awaiting it adds no asynchrony.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TispSpotUserRepository : RepositoryBase<TISP_SpotUser, Guid>, ITispSpotUserRepository
    {
        public TispSpotUserRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public Task<IEnumerable<TispSpotUserViewModel>> GetBySpotIdAsync(Guid spotId)
        {
            MySqlParameter[] arrPara = {
                new MySqlParameter("Id", spotId)
            };
            // An inner join across the three tables drops any assignment whose user or spot row is
            // missing, so only fully resolved assignments come back.
            string sql = "SELECT A.*,B.C_Name AS C_UserName,C.C_Name AS C_SpotName FROM TISP_SpotUser A,TSYS_User B,TISP_Spot C WHERE A.C_UserCode = B.C_UserID AND A.C_SpotCode = C.C_Code AND A.C_SpotCode = @Id";
            var data = DbContext.Database.SqlQuery<TispSpotUserViewModel>(sql, arrPara);
            return Task.FromResult(data.AsEnumerable());
        }

        //根据userId获取巡检员用户的 门店路线关联的门店
        public Task<IEnumerable<TispUserStoreRouteSpotViewModel>> GetByUserIdAsync(Guid userId)
        {
            MySqlParameter[] arrPara = {
                new MySqlParameter("Id", userId)
            };
            string sql = @"SELECT A.*,B.C_Name AS C_UserName,C.C_Name AS C_SpotName ,D.C_Name AS StoreName,D.C_Code AS StoreCode
FROM TISP_SpotUser A,TSYS_User B,TISP_Spot C , TPNT_Store D 
WHERE A.C_UserCode = B.C_UserID AND A.C_SpotCode = C.C_Code AND D.C_Code = C.C_StoreCode AND A.C_UserCode = @Id";
            var data = DbContext.Database.SqlQuery<TispSpotUserViewModel>(sql, arrPara);
            // Rows are grouped by StoreCode, and each store's name comes from its first row. Each
            // group's rows become a SimSpot list, so a user with three spots in two stores yields
            // two entries.
            var result = data.GroupBy(b => b.StoreCode).Select(g => new TispUserStoreRouteSpotViewModel { StoreCode = g.Key, StoreName = g.FirstOrDefault().StoreName, SpotUserList = g.Select(c => new SimSpot { C_SpotCode = c.C_SpotCode, C_SpotName = c.C_SpotName }).ToList() });
            return Task.FromResult(result);
        }

        public Task<IEnumerable<TispSpotUserViewModel>> GetAsyncByPage(int pageSize, int pageIndex)
        {
            // Passing null parameters is consistent with this statement, since it has no
            // placeholders.
            String sql = "SELECT A.*,B.C_Name AS C_UserName,C.C_Name AS C_SpotName FROM TISP_SpotUser A,TSYS_User B,TISP_Spot C WHERE A.C_UserCode = B.C_UserID AND A.C_SpotCode = C.C_Code";
            var data = DbContext.Database.GetList<TispSpotUserViewModel>(sql, null, pageSize, pageIndex);
            return Task.FromResult(data.AsEnumerable());
        }

        public Task<IEnumerable<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(int pageSize, int pageIndex)
        {
            // The statement starts from TISP_Spot and left-joins the other tables, so spots with
            // no assignment still produce one row.
            String sql = "SELECT C.C_UserID,C.C_Name AS C_UserName, B.C_Remark,A.C_Code AS C_SpotID,A.C_Name AS C_SpotName,A.C_Number,A.C_GPS,A.C_Position,A.C_QRCode From TISP_Spot A  LEFT JOIN TISP_SpotUser B  ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C on  B.C_UserCode = C.C_UserID";
            var data = DbContext.Database.GetList<TispSpotsUsersViewModel>(sql, null);
            // Grouping happens before paging, so pages count spots rather than raw rows. With
            // pageIndex 1-based, pageIndex 3 and pageSize 10 skip 20 spots and take the next 10.
            // Rows whose C_UserID is Guid.Empty are left out of SpotUserList, but they still form
            // a group, so the spot is listed with an empty list. All other spot fields come from
            // the group's first row.
            var result = data.GroupBy(b => b.C_SpotID).Select(g => new TispSpotUsersViewModel { C_SpotID = g.Key, SpotUserList = g.Where(c => c.C_UserID != Guid.Empty).Select(c => new SpotUser { C_UserID = c.C_UserID, C_UserName = c.C_UserName }).ToList(), C_GPS = g.FirstOrDefault().C_GPS, C_SpotName = g.FirstOrDefault().C_SpotName, C_Number = g.FirstOrDefault().C_Number, C_Position = g.FirstOrDefault().C_Position, C_QRCode = g.FirstOrDefault().C_QRCode, C_Remark = g.FirstOrDefault().C_Remark }).Skip((pageIndex - 1) * pageSize).Take(pageSize);

            return Task.FromResult(result);
        }

        public Task<PageData<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(TispSpotUserSearchModel searchViewModel)
        {
            MySqlParameter[] arrPara = {
                new MySqlParameter("spotId", searchViewModel.SpotId),
                new MySqlParameter("userId", searchViewModel.UserId),
            };
            String sql = "SELECT C.C_UserID,C.C_Name AS C_UserName, B.C_Remark,A.C_Code AS C_SpotID,A.C_Name AS C_SpotName,A.C_Number,A.C_GPS,A.C_Position,A.C_QRCode From TISP_Spot A  LEFT JOIN TISP_SpotUser B  ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C on  B.C_UserCode = C.C_UserID  WHERE A.C_Status ='1' ";

            var data = DbContext.Database.GetList<TispSpotsUsersViewModel>(sql, null);
            // When the query yields no rows, the task result is null rather than an empty
            // PageData, so callers must check for null.
            if (data == null || data.FirstOrDefault() == null)
            {
                return Task.FromResult<PageData<TispSpotUsersViewModel>>(null);
            }
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                // The spot and user filters run in memory on the joined rows. Guid.Parse throws a
                // FormatException when the search string is not a valid Guid.
                data = data.Where(x => x.C_SpotID.Equals(Guid.Parse(searchViewModel.SpotId)));
            }

            if (!string.IsNullOrEmpty(searchViewModel.UserId))
            {
                // Filtering by user before grouping leaves each matching spot's list with that
                // user only, and it drops spots the user is not assigned to.
                data = data.Where(x => x.C_UserID.Equals(Guid.Parse(searchViewModel.UserId)));
            }
            var result = data.GroupBy(b => b.C_SpotID).Select(g => new TispSpotUsersViewModel { C_SpotID = g.Key, SpotUserList = g.Where(c => c.C_UserID != Guid.Empty).Select(c => new SpotUser { C_UserID = c.C_UserID, C_UserName = c.C_UserName }).ToList(), C_GPS = g.FirstOrDefault().C_GPS, C_SpotName = g.FirstOrDefault().C_SpotName, C_Number = g.FirstOrDefault().C_Number, C_Position = g.FirstOrDefault().C_Position, C_QRCode = g.FirstOrDefault().C_QRCode, C_Remark = g.FirstOrDefault().C_Remark });

            // Totals counts the spot groups after filtering and before paging. Rows are paged only
            // when IsPagination is set, using the same 1-based Skip and Take formula as the
            // overload above.
            PageData<TispSpotUsersViewModel> pageData = new PageData<TispSpotUsersViewModel>
            {
                Totals = result.ToList().Count(),
                Rows = (searchViewModel.IsPagination ? result.ToList().Skip((searchViewModel.PageIndex - 1) * searchViewModel.PageSize).Take(searchViewModel.PageSize) : result.ToList()).ToList()
            };
            return Task.FromResult(pageData);
        }
        /// <summary>
        /// 根据点位id删除
        /// </summary>
        /// <param name="spotId"></param>
        /// <returns></returns>
        public Task<int> DeleteBySpotIdAsync(Guid spotId)
        {
            MySqlParameter[] arrPara = {
                    new MySqlParameter("Id", spotId)
            };
            string sql = "DELETE from TISP_SpotUser WHERE C_SpotCode = @Id";
            // The result is the number of assignment rows deleted for the spot, and it is 0 when
            // none existed.
            int result = DbContext.Database.ExecuteSqlNoQuery(sql, arrPara);
            return Task.FromResult(result);
        }
        /// <summary>
        /// 根据用户id删除
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Task<int> DeleteByUserIdAsync(Guid userId)
        {

            MySqlParameter[] arrPara = {
                    new MySqlParameter("Id", userId)
            };
            string sql = "DELETE from TISP_SpotUser WHERE C_UserCode = @Id";
            // This removes every assignment of the user across all spots.
            int result = DbContext.Database.ExecuteSqlNoQuery(sql, arrPara);
            return Task.FromResult(result);
        }
        /// <summary>
        /// 查询是否有相应的记录
        /// </summary>
        /// <param name="spotId">点位Id</param> 
        /// <param name="userId">用户Id</param> 
        /// <returns></returns>
        public Task<int> GetBySpotIdAndUserIdAsync(Guid spotId, Guid userId)
        {
            MySqlParameter[] arrPara = {
                new MySqlParameter("spotId", spotId),
                new MySqlParameter("userId", userId)
            };
            string sql = "Select count(*) from TISP_SpotUser WHERE C_SpotCode = @spotId And C_UserCode = @userId";
            // The first column of the first row holds the count. Going through ToString and
            // int.Parse turns the database numeric type into an int, so 0 means no matching
            // assignment.
            var result = DbContext.Database.SqlQuery(sql, arrPara).Rows[0][0];
            return Task.FromResult(int.Parse(result.ToString()));
        }
    }
}
