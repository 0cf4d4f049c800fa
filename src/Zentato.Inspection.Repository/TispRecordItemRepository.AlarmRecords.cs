/*
 * Builds and runs raw SQL over inspection record items for the alarm screens, returning either a
 * page of view models or a single count. Each query joins items to their record and spot, requires
 * the spot to be active, and then appends optional filters only for the search fields that are
 * filled in, while always binding the full parameter array. The two list methods read one row per
 * attached image. They fold those rows back into one view model per item id, with an image list,
 * and then page the result in memory. The count method uses the same kind of filters but no image
 * join.
 */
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
    /// <summary>
    /// 巡检记录表项仓储接口实现
    /// </summary>
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem, Guid>, ITispRecordItemRepository
    {
        #region 报警记录
        /// <summary>
        /// 报警记录列表
        /// </summary>
        /// <param name="searchModel"> 搜索模型 </param>
        /// <returns> </returns>
        public Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordListAsync(TispRecordAlarmSearchModel searchModel)
        {
            // Every parameter is bound even when its filter is not appended below; only
            // placeholders that appear in the final SQL text are used. Adding a filter therefore
            // means adding both a parameter here and its matching clause.
            MySqlParameter[] parameters ={
                                            new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                                            new MySqlParameter("AreaCode",searchModel.C_AreaCode),
                                            new MySqlParameter("start",searchModel.Start),
                                            new MySqlParameter("end", searchModel.End),
                                            new MySqlParameter("spotId", searchModel.SpotId),
                                            new MySqlParameter("createUserId",searchModel.CreateUserId) ,
                                        };

            // Only items in status '0' on spots in status '1' of the requested store are listed.
            // Because the spot conditions sit in the WHERE clause, items whose record or spot has
            // no match are dropped despite the LEFT JOINs. The image join yields one row per
            // image, or a single row with null image columns when an item has none.
            string sqlCommand = "SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,E.C_Name AS SpotName,E.C_Number AS SpotNumber,G.C_Name AS SpotAreaName,F.C_Name AS ReportUserName \r\n" +
                                          "FROM TISP_RecordItem A \r\n" +
                                          "LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID \r\n" +
                                          "LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID \r\n" +
                                          "LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode \r\n" +
                                          "LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode \r\n" +
                                          "LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy  \r\n" +
                                          "LEFT JOIN TPNT_Area G ON G.C_Code = E.C_AreaCode\r\n" +
                                          "WHERE A.C_Status = '0' AND E.C_Status = '1' AND E.C_StoreCode = @StoreCode ";

            //添加区域查询条件
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                // The area, spot and creator filters are added only for non-empty values; a null
                // or empty value places no restriction on that column.
                sqlCommand += " AND E.C_AreaCode =@AreaCode ";
            }
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                sqlCommand += " AND D.C_SpotCode =@spotId ";
            }
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.CreateUserId))
            {
                // The creator filter tests the record's creator (D), not the item's creator that
                // supplies ReportUserName.
                sqlCommand += " AND D.C_CreateBy =@createUserId ";
            }
            //添加时间范围
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                // The date filter applies only when both bounds are set, so setting just one adds
                // no restriction. BETWEEN includes both ends, which means an End at midnight
                // excludes later times on that day.
                sqlCommand += " AND D.D_CreateOn between @start and @end";
            }

            // Newest items come first, and the grouping below keeps this order because each group
            // appears where its first row did.
            sqlCommand += " ORDER BY A.D_CreateOn DESC";

            //执行SQL并返回查询结果
            var detailInfos = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sqlCommand, parameters);

            // An empty result gives a null page rather than an empty one, so callers must check
            // for null.
            if (detailInfos == null || detailInfos.FirstOrDefault() == null)
                return Task.FromResult((PageData<TispRecordItemDetailViewModel>)null);

            // Grouping by item id collapses the per-image rows. Item fields come from the group's
            // first row, since they repeat on every row, and the image list keeps only rows with a
            // non-null image id. For example, an item with three images arrives as three rows and
            // leaves as one model with three images, while an item with no images leaves with an
            // empty list.
            var result = detailInfos.GroupBy(b => b.C_ID).Select(g => new TispRecordItemDetailViewModel
            {
                C_ID = g.Key,
                C_RecordCode = g.First().C_RecordCode,
                C_ContentCode = g.First().C_ContentCode,
                C_SpotContentCode = g.First().C_SpotContentCode,
                C_InspectionContent = g.First().C_InspectionContent,
                C_Remark = g.First().C_Remark,
                C_Status = g.First().C_Status,
                C_AlarmLevel = g.First().C_AlarmLevel,
                C_Name = g.First().C_Name,
                SpotName = g.First().SpotName,
                SpotNumber = g.First().SpotNumber,
                ReportUserName = g.First().ReportUserName,
                D_CreateOn = g.First().D_CreateOn,
                SpotAreaName = g.First().SpotAreaName,
                RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage()
                {
                    C_RecordImageId = c.C_RecordImageId,
                    C_ImageURL = c.C_ImageURL,
                    RecordImageStatus = c.RecordImageStatus,

                }).ToList()

            });
            // Totals is the number of distinct items before paging. PageIndex is 1-based, so
            // PageIndex 3 with PageSize 10 skips 20 items and takes the next 10. When IsPagination
            // is false, all items are returned. Because result is a deferred query, each ToList
            // call regroups the rows.
            var page = new PageData<TispRecordItemDetailViewModel>()
            {
                Totals = result.ToList().Count,
                Rows = searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize).ToList() : result.ToList()
            };
            // The query runs synchronously; the Task only wraps the finished page.
            return Task.FromResult(page);
        }

        /// <summary>
        /// 报警记录恢复数据
        /// </summary>
        /// <param name="searchModel"> 搜索模型 </param>
        /// <returns> </returns>
        public Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecoveryRecordsAsync(TispRecordAlarmSearchModel searchModel)
        {
            // This is the same parameter set as the alarm list, plus updateUserId for the
            // last-updated filter.
            MySqlParameter[] parameters = {
                                            new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                                            new MySqlParameter("AreaCode",searchModel.C_AreaCode),
                                            new MySqlParameter("start",searchModel.Start),
                                            new MySqlParameter("end", searchModel.End),
                                            new MySqlParameter("spotId", searchModel.SpotId),
                                            new MySqlParameter("createUserId",searchModel.CreateUserId) ,
                                             new MySqlParameter("updateUserId",searchModel.UpdateUserId)
                                        };

            // Covers items in status '2', '3' or '4' on active spots ('1') of the store. The user
            // table is joined twice: F names the item's creator (ReportUserName) and G the
            // record's creator (RecordUserName). As in the alarm list, the spot conditions in
            // WHERE drop items without a matching spot.
            string sqlCommand = "SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,E.C_Name AS SpotName,E.C_Number AS SpotNumber,E.C_AreaCode AS SpotAreaCode,H.C_Name AS SpotAreaName,F.C_Name AS ReportUserName ,G.C_Name AS RecordUserName\r\n" +
                                        "FROM TISP_RecordItem A LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID \r\n" +
                                        "LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy \r\n" +
                                        "LEFT JOIN TSYS_User G ON G.C_UserID = D.C_CreateBy \r\n" +
                                        "LEFT JOIN TPNT_Area H ON H.C_Code = E.C_AreaCode \r\n" +
                                        "WHERE (A.C_Status = '2' || A.C_Status = '3' || A.C_Status = '4') AND E.C_Status = '1'  AND E.C_StoreCode =@StoreCode ";
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                sqlCommand += " AND D.C_SpotCode =@spotId ";
            }
            //添加区域查询条件
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sqlCommand += " AND E.C_AreaCode =@AreaCode ";
            }
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.CreateUserId))
            {
                // Unlike the alarm list, the creator and updater filters here test the item itself
                // (A), not its record.
                sqlCommand += " AND A.C_CreateBy =@createUserId ";
            }
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.UpdateUserId))
            {
                sqlCommand += " AND A.C_LastUpdatedBy =@updateUserId ";
            }
            //添加时间范围
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                // The date range is tested against the item's creation time rather than the
                // record's, and only when both bounds are set.
                sqlCommand += " AND A.D_CreateOn between @start and @end";
            }


            sqlCommand += " ORDER BY A.D_CreateOn DESC";

            //执行SQL并返回查询结果
            var detailInfos = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sqlCommand, parameters);

            // No matching rows gives a null page.
            if (detailInfos == null || detailInfos.FirstOrDefault() == null)
                return Task.FromResult((PageData<TispRecordItemDetailViewModel>)null);

            // Image rows are folded per item id as in the alarm list. The model also carries the
            // update time, the creator and updater ids, and the record creator's name.
            var result = detailInfos.GroupBy(b => b.C_ID).Select(g => new TispRecordItemDetailViewModel
            {
                C_ID = g.Key,
                C_RecordCode = g.First().C_RecordCode,
                C_ContentCode = g.First().C_ContentCode,
                C_SpotContentCode = g.First().C_SpotContentCode,
                C_InspectionContent = g.First().C_InspectionContent,
                C_Remark = g.First().C_Remark,
                C_Status = g.First().C_Status,
                C_AlarmLevel = g.First().C_AlarmLevel,
                C_Name = g.First().C_Name,
                D_CreateOn = g.First().D_CreateOn,
                D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                C_CreateBy = g.First().C_CreateBy,
                C_LastUpdatedBy = g.First().C_LastUpdatedBy,
                SpotName = g.First().SpotName,
                SpotNumber = g.First().SpotNumber,
                ReportUserName = g.First().ReportUserName,
                RecordUserName = g.First().RecordUserName,
                SpotAreaName = g.First().SpotAreaName,
                RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage()
                {
                    C_RecordImageId = c.C_RecordImageId,
                    C_ImageURL = c.C_ImageURL,
                    RecordImageStatus = c.RecordImageStatus,

                }).ToList()

            });
            // Paging works as in the alarm list: Totals counts items before paging, and PageIndex
            // is 1-based.
            var page = new PageData<TispRecordItemDetailViewModel>()
            {
                Totals = result.ToList().Count,
                Rows = searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize).ToList() : result.ToList()
            };
            return Task.FromResult(page);
        }
        /// <summary>
        /// 报警记录条数
        /// </summary>
        /// <param name="searchModel">检索模式</param>
        /// <returns></returns>
        public Task<int> GetAlarmRecordsCountAsync(TispRecordAlarmSearchModel searchModel)
        {
            MySqlParameter[] parameters ={
                                            new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                                            new MySqlParameter("AreaCode",searchModel.C_AreaCode),
                                            new MySqlParameter("start",searchModel.Start),
                                            new MySqlParameter("end", searchModel.End),
                                            new MySqlParameter("spotId", searchModel.SpotId),
                                            new MySqlParameter("createUserId",searchModel.CreateUserId) ,
                                        };

            // Counts items in status '0' that have never been updated (C_LastUpdatedBy is null) on
            // active spots. With no image join, each item yields one row.
            string sqlCommand = "SELECT count(A.C_ID) \r\n" +
                            "FROM TISP_RecordItem A \r\n" +
                            "LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode \r\n" +
                            "LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode \r\n" +
                            "LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy   WHERE A.C_Status = '0'  AND A.C_LastUpdatedBy IS NULL  AND E.C_Status = '1'";

            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                // The store filter is optional here, so an empty store code counts every store,
                // whereas both list methods always require a store match.
                sqlCommand += " AND E.C_StoreCode =@StoreCode ";
            }
            //添加区域查询条件
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sqlCommand += " AND E.C_AreaCode =@AreaCode ";
            }
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                sqlCommand += " AND D.C_SpotCode =@spotId ";
            }
            //添加查询条件
            if (!string.IsNullOrEmpty(searchModel.CreateUserId))
            {
                sqlCommand += " AND D.C_CreateBy =@createUserId ";
            }
            //添加时间范围
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sqlCommand += " AND D.D_CreateOn between @start and @end";
            }

            // A COUNT query returns exactly one row, so Rows[0][0] holds the number, which is 0
            // when nothing matches.
            object alarmCount = DbContext.Database.SqlQuery(sqlCommand, parameters).Rows[0][0];
            // Converting through ToString and int.Parse accepts whatever numeric type the provider
            // returns, but a count above int.MaxValue makes int.Parse throw.
            return Task.FromResult(int.Parse(alarmCount.ToString()));
        }
        #endregion
    }
}
