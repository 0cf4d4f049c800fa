/*
 * Manages the links between spots and routes: it deletes all links of a route with raw SQL and
 * builds paged route views that list each route's spots. Both query methods run a joined SQL query
 * with optional spot and route conditions, filter the rows again in memory, group the flat rows by
 * route id and then page the grouped result. No call is awaited, so all work finishes before the
 * method returns a completed task. When the query returns no rows, the methods return null instead
 * of an empty page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using MySqlConnector;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Zentato.Inspection.Model.SearchModel;
using Microsoft.AspNetCore.NodeServices;

namespace Zentato.Inspection.Repository
{
    public class TispSpotRouteRepository : RepositoryBase<TISP_SpotRoute, Guid>, ITispSpotRouteRepository
    {
        public TispSpotRouteRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Deletes only link rows whose C_RouteCode matches routeId and leaves the route row itself
        /// alone. The value from ExecuteSqlNoQuery is returned in an already completed task.
        /// </summary>
        public Task<int> DeleteByRouteIdAsync(Guid routeId)
        {
            // The parameter name "Id" must match the @Id placeholder in the statement.
            MySqlParameter[] myParameter = {
             new MySqlParameter("Id", routeId)
            };
            var result = DbContext.Database.ExecuteSqlNoQuery("DELETE from TISP_SpotRoute WHERE C_RouteCode = @Id", myParameter);
            return Task.FromResult(result);
        }

        /// <summary>
        /// Returns one view per route that has C_Status '1'. Link rows whose spot does not exist
        /// are dropped by the D.C_Code IS NOT NULL condition, so a route with no existing spot does
        /// not appear.
        /// </summary>
        public Task<PageData<TispSpotsRouteViewModel>> GetSpotRoutesAsyncByPage(TispSpotRouteSearchModel searchViewModel)
        {
            // Both parameters are always passed, even when the SQL below has no placeholder for
            // them.
            MySqlParameter[] myParameter = {
                new MySqlParameter("spotId", searchViewModel.SpotId),
                new MySqlParameter("routeId",searchViewModel.RouteId)
            };
            var sqlstring = @"SELECT B.C_ID AS C_RouteID, B.C_Name AS C_RouteName,B.C_ImageUrl AS C_RouteImageUrl,D.C_Code AS C_SpotID,D.C_Name AS C_SpotName,C.C_Name AS C_UserName,A.D_CreateOn From TISP_SpotRoute  A  LEFT JOIN TISP_Route B  ON A.C_RouteCode = B.C_ID  LEFT JOIN TSYS_User C on  C.C_UserID = A.C_CreateBy LEFT JOIN TISP_Spot D ON D.C_Code = A.C_SpotCode  WHERE B.C_Status ='1' AND D.C_Code IS NOT NULL ";
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                // This fragment starts with "AND", so it depends on the trailing space at the end
                // of the base query.
                sqlstring += "AND A.C_SpotCode =@spotId ";
            }
            if (!string.IsNullOrEmpty(searchViewModel.RouteId))
            {
                sqlstring += " AND A.C_RouteCode =@routeId";
            }

            var list = DbContext.Database.GetList<TispSpotsRoutesViewModel>(sqlstring, myParameter);
            // An empty result gives a null page, not a page with zero rows, so callers must check
            // for null.
            if (list == null || list.FirstOrDefault() == null)
            {
                return Task.FromResult<PageData<TispSpotsRouteViewModel>>(null);
            }
            // These in-memory filters repeat the SQL conditions. Guid.Parse throws a
            // FormatException if SpotId or RouteId is not a valid GUID.
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                list = list.Where(x => x.C_SpotID.Equals(Guid.Parse(searchViewModel.SpotId)));
            }

            if (!string.IsNullOrEmpty(searchViewModel.RouteId))
            {
                list = list.Where(x => x.C_RouteID.Equals(Guid.Parse(searchViewModel.RouteId)));
            }

            // Flat rows are grouped by route. For example, the rows (R1,S1), (R1,S2) and (R2,S3)
            // give two views, and R1 lists the spots S1 and S2. Route-level fields are taken from
            // the first row of each group.
            var result = list.GroupBy(b => b.C_RouteID).Select(g =>
            new TispSpotsRouteViewModel
            {
                C_RouteID = g.Key,
                RouteSpotList = g.Where(c => c.C_SpotID != Guid.Empty).Select(c => new RouteSpot
                {
                    C_SpotID = c.C_SpotID,
                    C_SpotName = c.C_SpotName
                }).ToList(),
                C_RouteName = g.FirstOrDefault().C_RouteName,
                C_RouteImageUrl = g.FirstOrDefault().C_RouteImageUrl,
                D_CreateOn = g.FirstOrDefault().D_CreateOn,
                C_UserName = g.FirstOrDefault().C_UserName
            });
            // Totals counts every group before paging. PageIndex starts at 1, so PageIndex 2 with
            // PageSize 10 skips 10 routes and takes the next 10.
            var pageData = new PageData<TispSpotsRouteViewModel>()
            {
                Totals = result.ToList().Count(),
                Rows = searchViewModel.IsPagination ? result.Skip((searchViewModel.PageIndex - 1) * searchViewModel.PageSize)
                            .Take(searchViewModel.PageSize).ToList()
                            : result.ToList()
            };
            return Task.FromResult(pageData);
        }
        /// <summary>
        /// Lists the routes of the store in C_StoreCode with no status filter. Status and remark
        /// are returned instead. Because the query starts from TISP_Route, a route with no links
        /// still produces one row.
        /// </summary>
        public Task<PageData<TispSpotsRouteViewModel>> GetSpotsRouteAsyncByPage(TispSpotRouteSearchModel searchViewModel)
        {
            MySqlParameter[] myParameter = {
                new MySqlParameter("spotId", searchViewModel.SpotId),
                   new MySqlParameter("StoreCode", searchViewModel.C_StoreCode),
                new MySqlParameter("routeId",searchViewModel.RouteId)
            };

            var sqlstring = @"SELECT B.C_Status,B.C_Remark, B.C_ID AS C_RouteID, B.C_Name AS C_RouteName,B.C_ImageUrl AS C_RouteImageUrl,D.C_Code AS C_SpotID,D.C_StoreCode AS C_StoreCode,D.C_Name AS C_SpotName,C.C_Name AS C_UserName,A.D_CreateOn From TISP_Route B 
LEFT JOIN TISP_SpotRoute A  ON A.C_RouteCode = B.C_ID  
LEFT JOIN TSYS_User C on  C.C_UserID = A.C_CreateBy 
LEFT JOIN TISP_Spot D ON D.C_Code = A.C_SpotCode  
WHERE B.C_StoreCode =@StoreCode ";
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                // These conditions test link columns in the WHERE clause. When SpotId or RouteId
                // is set, routes without a matching link drop out.
                sqlstring += "AND A.C_SpotCode =@spotId ";
            }
            if (!string.IsNullOrEmpty(searchViewModel.RouteId))
            {
                sqlstring += " AND A.C_RouteCode =@routeId";
            }
            // Rows come newest link first. So the first row of each group, which supplies the
            // date, user, remark and status, is that route's newest link.
            sqlstring += " ORDER BY A.D_CreateOn DESC ";
            var list = DbContext.Database.GetList<TispSpotsRoutesViewModel>(sqlstring, myParameter);
            if (list == null || list.FirstOrDefault() == null)
            {
                return Task.FromResult<PageData<TispSpotsRouteViewModel>>(null);
            }
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                list = list.Where(x => x.C_SpotID.Equals(Guid.Parse(searchViewModel.SpotId)));
            }

            if (!string.IsNullOrEmpty(searchViewModel.RouteId))
            {
                list = list.Where(x => x.C_RouteID.Equals(Guid.Parse(searchViewModel.RouteId)));
            }
            // The name filter runs only in memory and uses string.Contains, which is an ordinal,
            // case-sensitive match.
            if (!string.IsNullOrEmpty(searchViewModel.RouteName))
            {
                list = list.Where(x => x.C_RouteName.Contains(searchViewModel.RouteName));
            }

            var result = list.GroupBy(b => b.C_RouteID).Select(g =>
            new TispSpotsRouteViewModel
            {
                C_RouteID = g.Key,
                RouteSpotList = g.Where(c => c.C_SpotID != Guid.Empty && c != null).Select(c => new RouteSpot
                {
                    C_SpotID = c.C_SpotID,
                    C_SpotName = c.C_SpotName
                }).ToList(),
                C_RouteName = g.FirstOrDefault().C_RouteName,
                C_RouteImageUrl = g.FirstOrDefault().C_RouteImageUrl,
                D_CreateOn = g.FirstOrDefault().D_CreateOn,
                C_UserName = g.FirstOrDefault().C_UserName,
                 C_Remark = g.FirstOrDefault().C_Remark,
                 C_Status = g.FirstOrDefault().C_Status
                
            });
            // Paging here works the same way as above: Totals counts all grouped routes, and Rows
            // holds only the requested page when IsPagination is set.
            var pageData = new PageData<TispSpotsRouteViewModel>()
            {
                Totals = result.ToList().Count(),
                Rows = searchViewModel.IsPagination ? result.Skip((searchViewModel.PageIndex - 1) * searchViewModel.PageSize)
                            .Take(searchViewModel.PageSize).ToList()
                            : result.ToList()
            };
            return Task.FromResult(pageData);
        }
    }
}
