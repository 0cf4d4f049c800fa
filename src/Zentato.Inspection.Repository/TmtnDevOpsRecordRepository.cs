/*
 * Reads inspection task and inspection record data for listing and detail screens with
 * hand-written MySQL queries run through the injected InspectionDbContext. Each method fills a
 * MySqlParameter array from its search model or id and starts from a base SELECT that joins
 * records to spots, device stores and users, with "WHERE 1=1" so that every optional filter can be
 * appended as " AND ...". It sends the SQL to DbContext.Database.GetList and then pages, groups or
 * reshapes the rows in memory. The two list searches write TotalCount back into the caller's
 * search model before paging. Every result is wrapped with Task.FromResult instead of being
 * awaited.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Newtonsoft.Json;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    #region 开门巡检记录 仓储层
    /// <summary>
    /// 开门巡检记录 仓储层
    /// </summary>
    public class TmtnDevOpsRecordRepository : RepositoryBase<TMTN_DevOpsRecord, Guid>, ITmtnDevOpsRecordRepository
    {
        /// <summary>
        /// 依赖注入构造函数
        /// </summary>
        /// <param name="DbContext"></param>
        public TmtnDevOpsRecordRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }

        /// <summary>
        /// 异步查询开门巡检列表信息
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TmtnDevOpsDetailViewModel>> GetDevOpsAsync(TmtnDevOpsDetailSearchModel searchModel)
        {
            // Every parameter is created whether or not its filter is appended, and only the
            // placeholders that end up in the SQL are used. DevOpsCode and name are wrapped in %
            // for a LIKE substring match, so C_DevOpsCode "A1" becomes "%A1%". They are only
            // referenced when the field is non-empty, so the "%%" built from a null value is never
            // used.
            MySqlParameter[] paramArray =
            {
                new MySqlParameter("spotCode",searchModel.C_SpotID),
                new MySqlParameter("userCode",searchModel.C_UserID),
                new MySqlParameter("areaCode",searchModel.C_AreaCode),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                new MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
                new MySqlParameter("Status",searchModel.C_Status),
                new MySqlParameter("DevOpsCode","%" + searchModel.C_DevOpsCode + "%"),
                
                new MySqlParameter("Start", searchModel.Start),
                new MySqlParameter("End", searchModel.End),
                new MySqlParameter("devOpsStatus",searchModel.DevOpsStatus),
                new MySqlParameter("name","%" + searchModel.C_Name + "%")
            };
            // The INNER JOIN to the task table G needs G.C_SpotCode to equal B.C_Code. A record
            // whose content or spot LEFT JOIN found no row therefore drops out, even though the
            // earlier joins are LEFT joins.
            string sql = "SELECT G.C_ID AS C_DevOpsCode,G.C_Name AS DevOpsName,G.C_Status AS DevOpsStatus, C.C_DevStoreCode,H.C_Name AS DevStoreName,H.C_NumberCode AS DevStoreNumberCode,H.C_OpsTempCode,H.C_PlanTempCode,H.C_RepairTempCode,H.C_RunTempCode, A.*,B.C_GPS,B.C_Name,B.C_Number,B.C_Position,B.C_QRCode,B.C_Remark,B.C_ImageUrl, D.C_Name AS C_CreateByName,E.C_Name AS C_LastUpdatedByName " +
                                    "FROM TMTN_DevOpsRecord A " +
                                    "LEFT JOIN TMTN_SpotDevOpsContent F ON F.C_DevOpsContentCode = A.C_SpotDevOpsContentCode " +
                                    "LEFT JOIN TISP_Spot B ON B.C_Code = F.C_SpotCode " +
                                    "LEFT JOIN TDEV_DevSpot C ON C.C_SpotCode = B.C_Code " +
                                    "LEFT JOIN TDEV_DevStore H ON H.C_ID = C.C_DevStoreCode " +
                                    "LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy " +
                                    "LEFT JOIN TSYS_User E ON E.C_UserID = A.C_LastUpdatedBy  " +
                                    "INNER JOIN TMTN_DevOps G ON G.C_ID = A.C_DevOpsCode  AND G.C_SpotCode =B.C_Code  " +
                                    "WHERE 1=1";
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql += " AND B.C_StoreCode = @StoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql += " AND A.C_Status = @Status";
            }
            if (!string.IsNullOrEmpty(searchModel.DevOpsStatus))
            {
                // The literal "!1" is a special value meaning any task status except 1. Any other
                // non-empty value is matched exactly against G.C_Status.
                if (searchModel.DevOpsStatus == "!1")
                {
                    sql += " AND G.C_Status!=1 ";
                }
                else
                {
                    sql += " AND G.C_Status=@devOpsStatus ";
                }
                
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                // The device-store value matches either the spot's QR code or the device store id.
                sql += " AND (B.C_QRCode = @DevStoreCode OR H.C_ID = @DevStoreCode)";
            }
            if (!string.IsNullOrEmpty(searchModel.C_SpotID))
            {
                // The spot value matches either the spot code or a device store id.
                sql += " AND (B.C_Code = @spotCode OR H.C_ID = @spotCode)";
            }
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND B.C_AreaCode = @areaCode";
            }
            // The date filter needs both bounds. If either bound is DateTime.MinValue, no date
            // filter is applied. BETWEEN includes both ends.
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sql += " AND A.D_CreateOn BETWEEN @Start AND @End";
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevOpsCode))
            {
                sql += " And G.C_ID Like @DevOpsCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sql += " And B.C_Name Like @name";
            }
            // Grouping by A.C_DevOpsCode returns one row per inspection task rather than one per
            // record. The record and spot columns in that row come from one of the task's records.
            // Rows are ordered newest first.
            sql += " GROUP BY A.C_DevOpsCode ORDER BY A.D_CreateOn DESC";
            var query = DbContext.Database.GetList<TmtnDevOpsDetailViewModel>(sql, paramArray);
            // TotalCount is the number of grouped rows before paging. It is 0 when the query
            // returns nothing.
            searchModel.TotalCount = query.FirstOrDefault() != null ? query.ToList().Count : 0;
            // Pages are 1-based. With 25 rows, PageIndex 2 and PageSize 10, the code skips 10 rows
            // and returns rows 11 to 20. When IsPagination is false, all rows are returned.
            var result = searchModel.IsPagination ? query.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : query;
            return Task.FromResult(result);
        }


        /// <summary>
        /// 异步查询开门巡检记录列表信息
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel)
        {
            // All matches here are exact. Nothing is wrapped in % wildcards, unlike the task
            // search.
            MySqlParameter[] paramArray =
            {
                new MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
                new MySqlParameter("DevOpsCode",searchModel.C_DevOpsCode),
                new MySqlParameter("spotCode",searchModel.C_SpotID),
                new MySqlParameter("userCode",searchModel.C_UserID),
                new MySqlParameter("areaCode",searchModel.C_AreaCode),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                new MySqlParameter("Start", searchModel.Start),
                new MySqlParameter("End", searchModel.End)
            };
            // Uses the same joins as the task search, but without the task table and without
            // grouping. A record with no matching spot still appears unless a filter on B or C is
            // applied.
            string sql = "SELECT C.C_DevStoreCode,H.C_Name AS DevStoreName,H.C_NumberCode AS DevStoreNumberCode, A.*,B.C_GPS,B.C_Name,B.C_Number,B.C_Position,B.C_QRCode,B.C_Remark,B.C_ImageUrl, D.C_Name AS C_CreateByName,E.C_Name AS C_LastUpdatedByName " +
                                    "FROM TMTN_DevOpsRecord A " +
                                    "LEFT JOIN TMTN_SpotDevOpsContent F ON F.C_DevOpsContentCode = A.C_SpotDevOpsContentCode " +
                                    "LEFT JOIN TISP_Spot B ON B.C_Code = F.C_SpotCode " +
                                    "LEFT JOIN TDEV_DevSpot C ON C.C_SpotCode = B.C_Code " +
                                    "LEFT JOIN TDEV_DevStore H ON H.C_ID = C.C_DevStoreCode " +
                                    "LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy " +
                                    "LEFT JOIN TSYS_User E ON E.C_UserID = A.C_LastUpdatedBy  " +
                                    "WHERE 1=1";
            // Restricts the results to the records of one inspection task.
            if (!string.IsNullOrEmpty(searchModel.C_DevOpsCode))
            {
                sql += " AND  A.C_DevOpsCode = @DevOpsCode";
            }
            // Filters through the TDEV_DevSpot link. A spot linked to several device stores can
            // return the same record once per link.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += " AND  C.C_DevStoreCode = @DevStoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_SpotID))
            {
                sql += " AND  B.C_Code = @spotCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND B.C_AreaCode = @areaCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql += " AND B.C_StoreCode = @StoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_UserID))
            {
                // The user filter applies to the record's creator, A.C_CreateBy.
                sql += " AND A.C_CreateBy = @userCode";
            }
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sql += " AND A.D_CreateOn BETWEEN @Start AND @End";
            }
            // There is no GROUP BY, so TotalCount and paging count joined rows, newest first.
            sql += " ORDER BY A.D_CreateOn DESC";
            var query = DbContext.Database.GetList<TmtnDevOpsRecordDetailViewModel>(sql, paramArray);
            searchModel.TotalCount = query.FirstOrDefault() != null ? query.ToList().Count : 0;
            var result = searchModel.IsPagination ? query.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : query;
            return Task.FromResult(result);
        }

        /// <summary>
        /// 异步查询开关巡检记录项以及图片列表信息
        /// </summary>
        /// <param name="recordId">记录ID</param>
        /// <returns></returns>
        public Task<IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel>> GetRecordItemsByRecordIdAsync(string recordId)
        {
            // Despite its name, recordId is compared with A.C_DevOpsCode, so it selects every
            // record of one inspection task.
            MySqlParameter[] paramArray =
            {
                new MySqlParameter("recordId",recordId),
            };
            // The image table C is joined on C.C_DevOpsContentCode = A.C_ID. Each record yields
            // one row per image, or a single row with null image columns. Ascending creation order
            // makes each group's first row its earliest one.
            string sql = "SELECT A.*,E.C_AlarmLevel,E.C_Name,C.C_ID AS C_RecordImageId ,C.C_Url AS C_ImageURL,C.C_Status AS RecordImageStatus,C.C_Name AS RecordImageName,D.C_Name AS ReportUserName " +
                                    "FROM TMTN_DevOpsRecord A " +
                                    "LEFT JOIN TMTN_SpotDevOpsContent F ON F.C_DevOpsContentCode = A.C_SpotDevOpsContentCode " +
                                    "LEFT JOIN TMTN_DevOpsContent E ON E.C_ID = F.C_DevOpsContentCode " +
                                    "LEFT JOIN TISP_Spot B ON B.C_Code = F.C_SpotCode " +
                                    "LEFT JOIN TMTN_DevOpsRecordApp C ON C.C_DevOpsContentCode = A.C_ID " +
                                    "LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy " +
                                    "WHERE A.C_DevOpsCode = @recordId  ORDER BY A.D_CreateOn ASC ";
            var query = DbContext.Database.GetList<TmtnDevOpsRecordWithImageViewModel>(sql, paramArray);
            // An empty result gives a completed Task whose value is null, not an empty sequence,
            // so callers must check for null.
            if (query == null || query.FirstOrDefault() == null)
            {
                IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel> nullresult = null;
                return Task.FromResult(nullresult);
            }
            // Rows are grouped by spot content code. The scalar fields come from the first,
            // earliest row of each group, while images are collected from all rows in the group.
            // If content X has record R1 with two images and a later record R2 with one, the
            // result has one entry carrying R1's fields and three images.
            var result = query.GroupBy(b => b.C_SpotDevOpsContentCode).Select(g =>
            {
                // Rows with a null image id come from records with no image and are skipped. The
                // remaining images are de-duplicated with MtnRecordImageComparer.
                return new TmtnDevOpsRecordDetailWithImageViewModel
                {
                    C_ID = g.First().C_ID,
                    C_SpotDevOpsContentCode = g.First().C_SpotDevOpsContentCode,
                    C_Record = g.First().C_Record,
                    D_CreateOn = g.First().D_CreateOn,
                    C_Remark = g.First().C_Remark,
                    C_Status = g.First().C_Status,
                    C_AlarmLevel = g.First().C_AlarmLevel,
                    C_Name = g.First().C_Name,
                    ReportUserName = g.First().ReportUserName,
                    RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new MtnRecordImage
                    {
                        C_RecordImageId = c.C_RecordImageId,
                        C_ImageURL = c.C_ImageURL,
                        RecordImageStatus = c.RecordImageStatus,
                        RecordImageName = c.RecordImageName
                    }).Distinct(new MtnRecordImageComparer()).ToList()
                };
            });

            // The grouping and Select are deferred LINQ, so they run when the caller enumerates
            // the result and run again on each enumeration.
            return Task.FromResult(result);
        }

        /// <summary>
        /// 异步查询开关巡检记录项以及图片列表信息
        /// </summary>
        /// <param name="recordId">记录ID</param>
        /// <returns></returns>
        public Task<List<List<TmtnDevOpsRecordDetailWithImageViewModel>>> GetRecordItemsGroupByRecordIdAsync(string recordId)
        {
            // Only recordId is bound. As in the previous method, it is matched against the task
            // code A.C_DevOpsCode.
            MySqlParameter[] paramArray =
            {
                new MySqlParameter("recordId",recordId),
            };
            // Adds a LEFT JOIN to the task table T so that each row carries the task name as
            // DevOpsName.
            string sql = "SELECT A.*,T.C_Name as DevOpsName,E.C_AlarmLevel,E.C_Name,C.C_ID AS C_RecordImageId ,C.C_Url AS C_ImageURL,C.C_Status AS RecordImageStatus,C.C_Name AS RecordImageName,D.C_Name AS ReportUserName" +
                                    " FROM TMTN_DevOpsRecord A " +
                                    " LEFT JOIN TMTN_DevOps T on (A.C_DevOpsCode=T.C_ID)" +
                                    " LEFT JOIN TMTN_SpotDevOpsContent F ON F.C_DevOpsContentCode = A.C_SpotDevOpsContentCode " +
                                    " LEFT JOIN TMTN_DevOpsContent E ON E.C_ID = F.C_DevOpsContentCode " +
                                    " LEFT JOIN TISP_Spot B ON B.C_Code = F.C_SpotCode " +
                                    " LEFT JOIN TMTN_DevOpsRecordApp C ON C.C_DevOpsContentCode = A.C_ID " +
                                    " LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy " +
                                    "WHERE A.C_DevOpsCode = @recordId  ORDER BY A.D_CreateOn ASC ";
            var query = DbContext.Database.GetList<TmtnDevOpsRecordWithImageViewModel>(sql, paramArray);
            // An empty result gives a null list, not an empty one.
            if (query == null || query.FirstOrDefault() == null)
            {
                List<List<TmtnDevOpsRecordDetailWithImageViewModel>> nullresult = null;
                return Task.FromResult(nullresult);
            }
            // There are two levels of grouping. The outer level groups by content code and
            // produces one inner list per content item, in order of first appearance. The inner
            // level groups by record id and status, so each record of that content keeps its own
            // entry instead of being merged.
            var queryResults = query.GroupBy(s => s.C_SpotDevOpsContentCode);
            List<List<TmtnDevOpsRecordDetailWithImageViewModel>> result = new List<List<TmtnDevOpsRecordDetailWithImageViewModel>>();
            foreach (var queryResult in queryResults)
            {
                // Rows R1+imageA, R1+imageB and R2 with no image, all for one content item, become
                // an inner list of two entries: R1 with two images and R2 with an empty image
                // list.
                var resultTemp = queryResult.GroupBy(b => new
                {
                    C_Status = b.C_Status,
                    C_ID = b.C_ID
                }).Select(g =>
                {
                    // C_SolidWaste holds JSON that is deserialized into SolidWaste. A null or
                    // whitespace value gives null, and malformed JSON makes JsonConvert throw
                    // while the list is being built.
                    return new TmtnDevOpsRecordDetailWithImageViewModel
                    {
                        C_ID = g.First().C_ID,
                        C_SpotDevOpsContentCode = g.First().C_SpotDevOpsContentCode,
                        DevOpsName = g.First().DevOpsName,
                        C_Record = g.First().C_Record,
                        D_CreateOn = g.First().D_CreateOn,
                        C_Remark = g.First().C_Remark,
                        C_Status = g.First().C_Status,
                        C_AlarmLevel = g.First().C_AlarmLevel,
                        C_Name = g.First().C_Name,
                        ReportUserName = g.First().ReportUserName,
                        DevOpsRecordSolidWaste = string.IsNullOrWhiteSpace(g.First().C_SolidWaste) ? null : JsonConvert.DeserializeObject<SolidWaste>(g.First().C_SolidWaste),
                        RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new MtnRecordImage
                        {
                            C_RecordImageId = c.C_RecordImageId,
                            C_ImageURL = c.C_ImageURL,
                            RecordImageStatus = c.RecordImageStatus,
                            RecordImageName = c.RecordImageName
                        }).Distinct(new MtnRecordImageComparer()).ToList()
                    };
                });
                // ToList materializes each inner list here, so all grouping and JSON parsing
                // finish before the method returns.
                result.Add(resultTemp.ToList());
            }
            
            return Task.FromResult(result);
        }




        /// <summary>
        /// 通过设备门店Id列表获取巡检任务列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TMTN_DevOps>> GetDevOpsList(TmtnDevOpsDetailSearchModel searchModel)
        {
            // The same parameter set as the task search is built, but only Status and DevStoreCode
            // are referenced in this query.
            MySqlParameter[] paramArray =
            {
                new MySqlParameter("spotCode",searchModel.C_SpotID),
                new MySqlParameter("userCode",searchModel.C_UserID),
                new MySqlParameter("areaCode",searchModel.C_AreaCode),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                new MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
                new MySqlParameter("Status",searchModel.C_Status),
                new MySqlParameter("DevOpsCode","%" + searchModel.C_DevOpsCode + "%"),
                
                new MySqlParameter("Start", searchModel.Start),
                new MySqlParameter("End", searchModel.End),
                new MySqlParameter("devOpsStatus",searchModel.DevOpsStatus),
                new MySqlParameter("name","%" + searchModel.C_Name + "%")
            };
            // The LEFT JOIN keeps tasks whose spot has no device link, with C_DevStoreCode null. A
            // spot linked to several device stores repeats the task once per link.
            string sql = "select G.*,C.C_DevStoreCode from TMTN_DevOps G " +
                                    "LEFT JOIN TDEV_DevSpot C ON G.C_SpotCode = C.C_SpotCode " +
                                    "where 1=1";
            // This status filter is on the task table G, not on the records.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql += "  and G.C_Status=@Status " ;
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += " and C.C_DevStoreCode=@DevStoreCode " ;
            }
            
            // The rows are returned without paging and without setting TotalCount.
            var query = DbContext.Database.GetList<TMTN_DevOps>(sql, paramArray);
            return Task.FromResult(query);
        }
    }
    #endregion
}
