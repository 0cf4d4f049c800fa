/*
 * Reads security check results attached to inspection record items, using raw MySQL statements.
 * The list query builds its WHERE clause from the search model's optional filters, counts the
 * grouped rows into TotalCount and pages them in memory. The detail query loads the latest
 * security item for one record item and folds its image rows into one view model. Both queries run
 * synchronously and return completed Tasks.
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
    public class TsecRecordItemRepository : RepositoryBase<TISP_SecurityItem, Guid>, ITsecRecordItemRepository
    {
        public TsecRecordItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Returns one row per inspection record at a store. Only records with at least one
        /// security item appear, because that join is inner.
        /// </summary>
        public Task<IEnumerable<TsecRecordItemDetailViewModel>> GetSecurityRecordItemsAsync(TsecRecordItemsSearchModel searchModel)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("start",searchModel.Start),
                new MySqlParameter("end",searchModel.End),
                new MySqlParameter("ispUserId",searchModel.IspUserId),
                new MySqlParameter("secUserId",searchModel.SecUserId),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                 new MySqlParameter("AreaCode",searchModel.C_AreaCode)
             };
            // GROUP_CONCAT gathers the statuses of all security items under a record into one
            // comma-separated value, and the other columns come from a single row of the group.
            // Filtering on B also drops records with no matching spot, despite the left join.
            var sql = "SELECT A.C_ID AS RecordId,A.D_CreateOn AS InspectionTime, G.C_Name AS SecurityCreateByName, D.C_Name AS InspectionUserName, GROUP_CONCAT(F.C_Status SEPARATOR ',') as C_Status,F.*, E.C_InspectionContent AS InspectionContent,E.C_Remark AS InspectionRemark,E.C_Status AS InspectionStatus,B.C_Name AS SpotName,B.C_ImageUrl AS SpotImage, B.C_Number AS SpotNumber  \r\n" +
    "FROM TISP_Record A \r\n" +
        "LEFT JOIN TISP_Spot B ON A.C_SpotCode = B.C_Code LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy \r\n" +
        "LEFT JOIN TISP_RecordItem E ON E.C_RecordCode =  A.C_ID \r\n" +
"INNER JOIN TISP_SecurityItem F ON F.C_RecordItemCode = E.C_ID \r\n" +
"LEFT JOIN TSYS_User G ON G.C_UserID = F.C_CreateBy\r\n" +
"WHERE B.C_StoreCode = @StoreCode ";
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND B.C_AreaCode =@AreaCode ";
            }
            if (!string.IsNullOrEmpty(searchModel.IspUserId))
            {
                sql += " AND A.C_CreateBy =@ispUserId ";
            }

            if (!string.IsNullOrEmpty(searchModel.SecUserId))
            {
                sql += " AND F.C_CreateBy =@secUserId ";
            }

            // The date range applies only when both bounds are set, and BETWEEN includes both
            // ends; a single bound on its own is ignored.
            if (searchModel.Start != DateTime.MinValue  &&  searchModel.End != DateTime.MinValue)
            {
                sql += " AND A.D_CreateOn BETWEEN @start and @end";
            }
            sql += " GROUP BY A.C_ID ORDER BY A.D_CreateOn DESC";

            var res = DbContext.Database.GetList<TsecRecordItemDetailViewModel>(sql, ps);
            // TotalCount is the number of grouped records before paging.
            searchModel.TotalCount = res.FirstOrDefault() == null ? 0 : res.ToList().Count;

            // PageIndex counts from 1, so page 3 with a size of 10 skips 20 rows and takes the
            // next 10.
            var data = searchModel.IsPagination ? res.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : res;

            return Task.FromResult(data);
        }

        /// <summary>
        /// The ID is matched against C_RecordItemCode, so it names a record item, and only that
        /// item's newest security item by D_CreateOn is used.
        /// </summary>
        public Task<IEnumerable<TsecRecordItemWithImagesViewModel>> GetSecurityRecordItemByIdAsync(Guid recordId)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("recordId",recordId),
             };
            var sql = "SELECT A.*,B.C_ImageURL,B.C_ID AS C_RecordImageId,B.C_Status AS RecordImageStatus  FROM\r\n" +
"(\r\n" +
"(SELECT * From TISP_SecurityItem WHERE C_RecordItemCode =@recordId ORDER BY D_CreateOn DESC LIMIT 1 ) A\r\n" +
" LEFT JOIN TISP_SecurityImage B ON B.C_SecurityRecordCode = A.C_ID \r\n) ";

            var result = DbContext.Database.GetList<TsecRecordItemWithImageViewModel>(sql, ps);

            // Null rather than an empty sequence signals that the record item has no security
            // item.
            if (result == null || result.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<TsecRecordItemWithImagesViewModel>>(null);
            }

            // All rows share one security item, so the single group takes its fields from the
            // first row and builds one RecordImage per row. With no images, the left join still
            // yields one entry holding empty image columns.
            var securityReportbyIdList = result.GroupBy(b => b.C_ID).Select(g => new TsecRecordItemWithImagesViewModel
            {
                C_SecurityContent = g.First().C_SecurityContent,
                C_Remark = g.First().C_Remark,
                C_Status = g.First().C_Status,
                C_CreateBy = g.First().C_CreateBy,
                D_CreateOn = g.First().D_CreateOn,
                C_LastUpdatedBy = g.First().C_LastUpdatedBy,
                D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                RecordImageList = g.Select(c => new RecordImage
                {
                    C_RecordImageId = c.C_RecordImageId,
                    C_ImageURL = c.C_ImageURL,
                    RecordImageStatus = c.RecordImageStatus
                }).ToList()

            });

            return Task.FromResult(securityReportbyIdList);
        }

    }
}
