/*
 * Reads and deletes the links between spots and regions in TISP_SpotRegion, using raw MySQL SQL on
 * the shared InspectionDbContext. The two query methods build a SELECT that joins regions, users
 * and spots, and add optional spot and region conditions. They then load the flat rows and filter
 * them again in memory. Finally they fold the rows into one view model per region, each with a
 * list of its spots, before paging. Every method does its work synchronously and returns an
 * already completed Task.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TispSpotRegionRepository : RepositoryBase<TISP_SpotRegion, Guid>, ITispSpotRegionRepository
    {
        public TispSpotRegionRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }
        /// <summary>
        /// Removes every link row for one region by matching C_RegionCode. It returns whatever
        /// count ExecuteSqlNoQuery reports, wrapped in a completed task.
        /// </summary>
        public Task<int> DeleteByRegionIdAsync(Guid RegionId)
        {
            MySqlParameter[] sqlParameterlist = new MySqlParameter[] { new MySqlParameter("Id", RegionId) };
            int result = DbContext.Database.ExecuteSqlNoQuery(@"DELETE from TISP_SpotRegion WHERE C_RegionCode = @Id", sqlParameterlist);
            return Task.FromResult(result);
        }

        /// <summary>
        /// 根据网点ID和地区ID，获取数据
        /// </summary>
        /// <param name="searchViewModel"></param>
        public Task<PageData<TispSpotsRegionViewModel>> GetSpotRegionsAsyncByPage(TispSpotRegionSearchModel searchViewModel)
        {
            // Both parameters are always passed, even when the matching condition is not appended
            // below.
            var sqlParameterlist = new MySqlParameter[] { new MySqlParameter("spotId", searchViewModel.SpotId ), new MySqlParameter("RegionId", searchViewModel.RegionId) };
            // The query starts from the link table, so only regions with at least one spot link
            // and a status of '1' come back.
            var selectContent = @"SELECT B.C_ID AS C_RegionID, B.C_Name AS C_RegionName,B.C_ImageUrl AS C_RegionImageUrl,D.C_Code AS C_SpotID,D.C_Name AS C_SpotName,D.C_GPS AS C_SpotGPS,C.C_Name AS C_UserName,A.D_CreateOn From TISP_SpotRegion  A  LEFT JOIN TISP_Region B  ON A.C_RegionCode = B.C_ID  LEFT JOIN TSYS_User C on  C.C_UserID = A.C_CreateBy
 LEFT JOIN TISP_Spot D ON D.C_Code = A.C_SpotCode  WHERE B.C_Status ='1'";
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                selectContent += "AND A.C_SpotCode =@spotId ";
            }
            if (!string.IsNullOrEmpty(searchViewModel.RegionId))
            {
                selectContent += " AND A.C_RegionCode =@RegionId";
            }
            var query = DbContext.Database.GetList<TispSpotsRegionsViewModel>(selectContent, sqlParameterlist);
            // With no rows the method returns a null page rather than an empty one, so callers
            // must check for null.
            if (query==null || query.FirstOrDefault()==null)
            {
                return Task.FromResult<PageData<TispSpotsRegionViewModel>>(null);
            }
            // These in-memory filters repeat the SQL conditions. Guid.Parse throws a
            // FormatException if SpotId or RegionId is not GUID text.
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                query= query.Where(x => x.C_SpotID.Equals(Guid.Parse(searchViewModel.SpotId)));
            }
            if (!string.IsNullOrEmpty(searchViewModel.RegionId))
            {
                query= query.Where(x => x.C_RegionID.Equals(Guid.Parse(searchViewModel.RegionId)));
            }
            // Each flat row is one region-spot pair, and grouping by region id gives one view
            // model per region. The shared region fields come from the group's first row. Rows
            // whose spot id is Guid.Empty are left out of the spot list.
            var result = query.GroupBy(b => b.C_RegionID).Select(g => new TispSpotsRegionViewModel()
            {
                C_RegionID = g.Key,
                RegionSpotList = g.Where(c => c.C_SpotID != Guid.Empty).Select(c => new RegionSpot { C_SpotID=c.C_SpotID,C_SpotName=c.C_SpotName,C_SpotGPS=c.C_SpotGPS}).ToList(),
                C_RegionName = g.FirstOrDefault().C_RegionName,
                C_RegionImageUrl = g.FirstOrDefault().C_RegionImageUrl,
                D_CreateOn = g.FirstOrDefault().D_CreateOn,
                C_UserName = g.FirstOrDefault().C_UserName
            });
            // Totals counts regions, not spots, and is taken before paging. PageIndex is 1-based,
            // so PageIndex 3 with PageSize 10 skips 20 regions and takes the next 10. Each ToList
            // re-runs the deferred grouping.
            var resultPageData = new PageData<TispSpotsRegionViewModel>()
            {
                Totals = result.ToList().Count,
                Rows = searchViewModel.IsPagination ? result.Skip((searchViewModel.PageIndex - 1) * searchViewModel.PageSize).Take(searchViewModel.PageSize).ToList() : result.ToList()
            };
            return Task.FromResult(resultPageData);
        }

        /// <summary>
        /// 根据网点ID和地区ID，获取数据
        /// </summary>
        /// <param name="searchViewModel"></param>
        public Task<PageData<TispSpotsRegionViewModel>> GetSpotsRegionAsyncByPage(TispSpotRegionSearchModel searchViewModel)
        {
            var sqlParameterlist = new MySqlParameter[] { new MySqlParameter("spotId", searchViewModel.SpotId ), new MySqlParameter("RegionId", searchViewModel.RegionId) };
            // Unlike the method above, this query starts from TISP_Region, so every active region
            // appears even if no spot is linked. For each spot, subquery E keeps the TISP_Record
            // row with the latest D_CreateOn among records created today; INTERVAL 0 DAY leaves
            // curdate unchanged. That row's C_Status becomes C_SpotStatus, and spots with no
            // record today get no status.
            var selectContent = @"SELECT B.C_Status,B.C_Remark, B.C_ID AS C_RegionID, B.C_Name AS C_RegionName,B.C_ImageUrl AS C_RegionImageUrl,D.C_Code AS C_SpotID,D.C_Name AS C_SpotName,D.C_GPS AS C_SpotGPS, E.C_Status AS C_SpotStatus,  C.C_Name AS C_UserName,A.D_CreateOn From TISP_Region B LEFT JOIN TISP_SpotRegion A  ON A.C_RegionCode = B.C_ID  LEFT JOIN TSYS_User C on  C.C_UserID = A.C_CreateBy
 LEFT JOIN TISP_Spot D ON D.C_Code = A.C_SpotCode LEFT JOIN  (SELECT R.* FROM TISP_Record R, (SELECT C_SpotCode, max( D_CreateOn ) max_dateline FROM TISP_Record WHERE  DATE_FORMAT(D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) GROUP BY C_SpotCode) M WHERE R.C_SpotCode = M.C_SpotCode AND R.D_CreateOn = M.max_dateline) E ON E.C_SpotCode = D.C_Code  WHERE B.C_Status ='1' ";
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                selectContent += "AND A.C_SpotCode =@spotId ";
            }
            if (!string.IsNullOrEmpty(searchViewModel.RegionId))
            {
                // The region filter uses B.C_ID here because A is absent for regions without
                // links.
                selectContent += " AND B.C_ID =@RegionId";
            }
            var query = DbContext.Database.GetList<TispSpotsRegionsViewModel>(selectContent, sqlParameterlist);
            if (query == null || query.FirstOrDefault() == null)
            {
                return Task.FromResult<PageData<TispSpotsRegionViewModel>>(null);
            }
            if (!string.IsNullOrEmpty(searchViewModel.SpotId))
            {
                query = query.Where(x => x.C_SpotID.Equals(Guid.Parse(searchViewModel.SpotId)));
            }
            if (!string.IsNullOrEmpty(searchViewModel.RegionId))
            {
                query = query.Where(x => x.C_RegionID.Equals(Guid.Parse(searchViewModel.RegionId)));
            }
            // The folding matches the method above, except that each spot also carries its latest
            // status of the day. The region's remark and status are copied from the group's first
            // row.
            var result = query.GroupBy(b => b.C_RegionID).Select(g => new TispSpotsRegionViewModel()
            {
                C_RegionID = g.Key,
                RegionSpotList = g.Where(c => c.C_SpotID != Guid.Empty).Select(c => new RegionSpot { C_SpotID = c.C_SpotID, C_SpotName = c.C_SpotName, C_SpotGPS = c.C_SpotGPS, C_SpotStatus = c.C_SpotStatus }).ToList(),
                C_RegionName = g.FirstOrDefault().C_RegionName,
                C_RegionImageUrl = g.FirstOrDefault().C_RegionImageUrl,
                D_CreateOn = g.FirstOrDefault().D_CreateOn,
                C_UserName = g.FirstOrDefault().C_UserName,
                C_Remark = g.FirstOrDefault().C_Remark,
                C_Status = g.FirstOrDefault().C_Status
            });
            // Paging works as in GetSpotRegionsAsyncByPage, with Totals being the number of region
            // groups before Skip and Take.
            var resultPageData = new PageData<TispSpotsRegionViewModel>()
            {
                Totals = result.ToList().Count,
                Rows = searchViewModel.IsPagination ? result.Skip((searchViewModel.PageIndex - 1) * searchViewModel.PageSize).Take(searchViewModel.PageSize).ToList() : result.ToList()
            };
            return Task.FromResult(resultPageData);
        }

    }
}
