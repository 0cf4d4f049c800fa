/*
 * Serves inspection records (TISP_Record) and their per-item results (TISP_RecordItem) to callers
 * as filtered lists, single records, counts and dashboard statistics, each built with hand-written
 * MySQL run through the DbContext inherited from RepositoryBase. Most queries join records to
 * TISP_Spot, keep only spots whose C_Status is '1', and limit "today" to rows whose D_CreateOn
 * date equals the server's CURDATE(). Many methods come in pairs: a version over all data and a
 * storeCode version that scopes spots to one store. Each method calls the database helper
 * synchronously and wraps the value in a completed Task through Task.FromResult. Only
 * GetRecordsConditionAsync changes its argument, extending searchModel.End and setting TotalCount.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// Repository for TISP_Record keyed by Guid; along with the base CRUD it adds raw-SQL reads
    /// whose rows map into view models and statistics DTOs rather than entities.
    /// </summary>
    public class TispRecordRepository: RepositoryBase<TISP_Record, Guid>, ITispRecordRepository
    {
        /// <summary>
        /// Hands the context to RepositoryBase, which exposes the DbContext that every query below
        /// runs on.
        /// </summary>
        public TispRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Builds a filtered record list by appending an AND clause for each search field that is
        /// set, then counts and optionally pages the rows in memory.
        /// </summary>
        public Task<IEnumerable<TispRecordDetailViewModel>> GetRecordsConditionAsync(TispRecordSearchModel searchModel)
        {
            // DateTime.MinValue stands for "no end date", so only a real end date is extended.
            if (searchModel.End != DateTime.MinValue)
            {
                // Moves End from midnight to 23:59:59 of the same day so that BETWEEN includes
                // records from the whole end day; the change is written back into searchModel, so
                // the caller sees the extended End.
                var addtime = new TimeSpan(0, 23, 59, 59);
                searchModel.End += addtime;
            }

            // The array always holds all seven values; the conditional clauses below decide which
            // of them the SQL actually references.
            MySqlParameter[] parameters = {
                                             new MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
                                             new MySqlParameter("spotCode", searchModel.C_SpotID),
                                             new MySqlParameter("userCode", searchModel.C_UserID),
                                             new MySqlParameter("areaCode", searchModel.C_AreaCode),
                                             new MySqlParameter("StoreCode", searchModel.C_StoreCode),
                                             new MySqlParameter("Start", searchModel.Start),
                                             new MySqlParameter("End", searchModel.End)
            };
            // WHERE 1=1 lets every optional filter be appended uniformly as " AND ..." regardless
            // of which ones are present. Joining TDEV_DevSpot yields one row per device-store link
            // of the spot.
            string sql = @"SELECT A.*,B.C_GPS,B.C_Name,B.C_Number,B.C_Position,B.C_QRCode,B.C_Remark,B.C_ImageUrl, D.C_Name AS C_CreateByName,E.C_Name AS C_LastUpdatedByName 
FROM TISP_Record A 
LEFT JOIN TISP_Spot B ON A.C_SpotCode = B.C_Code 
LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy 
LEFT JOIN TSYS_User E ON E.C_UserID = A.C_LastUpdatedBy
LEFT JOIN TDEV_DevSpot P ON P.C_SpotCode = B.C_Code
WHERE 1=1";
            // Null or empty strings mean "no filter" for each code field here and below.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += " AND  P.C_DevStoreCode = @DevStoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql += " AND  B.C_StoreCode = @StoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_SpotID))
            {
                sql += " AND  A.C_SpotCode = @spotCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND B.C_AreaCode = @areaCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_UserID))
            {
                sql += " AND A.C_CreateBy = @userCode";
            }
            // The date range applies only when both ends are set; a Start with no End (or the
            // reverse) leaves the creation date unfiltered.
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sql += " AND A.D_CreateOn BETWEEN @Start AND @End";
            }
            // Newest records come first, and paging below relies on this order.
            sql += " ORDER BY A.D_CreateOn DESC";
            // Parameters are bound by name, so only the placeholders in the assembled SQL pick up
            // values.
            var result = DbContext.Database.GetList<TispRecordDetailViewModel>(sql, parameters);

            // TotalCount holds the number of rows before paging, so the caller can compute page
            // counts.
            searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;
            // PageIndex is 1-based: with PageIndex 3 and PageSize 20, Skip(40).Take(20) returns
            // rows 41 to 60; without pagination the whole list is returned.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }

        /// <summary>
        /// Loads one record by its C_ID together with its spot name and creator name.
        /// </summary>
        public Task<TispRecordViewModel> GetRecordAsync(Guid id)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("id", id)
                                         };
            string sql = @"SELECT A.*,B.C_Name,D.C_Name AS C_CreateByName 
FROM TISP_Record A 
LEFT JOIN TISP_Spot B ON A.C_SpotCode = B.C_Code 
LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy 
WHERE A.C_ID = @id";
            // FirstOrDefault gives the default value when no record has that id.
            var model = DbContext.Database.SqlQuery<TispRecordViewModel>(sql, parameters).FirstOrDefault();
            return Task.FromResult(model);
        }

        /// <summary>
        /// Returns one entry per spot with its latest record state, latest maintenance status and
        /// today's latest device readings, merging the SQL rows for each spot in memory.
        /// </summary>
        public Task<IEnumerable<AllSpotRecordWithDevViewModel>> GetAllSpotRecordAsync(AllSpotRecordSearchModel searchModel)
        {

            // All three parameters are always sent; only the filters appended below use them.
            MySqlParameter[] parameters = {
                                             new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                                             new MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
                                             new MySqlParameter("AreaCode",searchModel.C_AreaCode)
                                    };
            // For each spot, K carries today's latest TDEV_DevData value per device and config
            // from products on active devices (status '1'), grouped by spot and config. B is the
            // spot's newest TISP_Record among those created today or with status '2' or '3'; D is
            // the newest TMTN_DevOps row among today's or those with status '1' to '4'. The outer
            // INNER JOIN keeps only spots linked in TDEV_DevSpot. In MySQL's default mode, ||
            // means OR.
            string sql = @"
SELECT * from 
(
SELECT A.* ,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName,D.C_Status AS DevOspStatus,K.ProductMapX,K.ProductMapY,K.DevDataConfigName,K.DevDataValue,K.DevDataTime,K.DevName,K.DevMachineCode
FROM TISP_Spot A  
LEFT JOIN (SELECT C_SpotCode, ProductMapX,ProductMapY,DevDataConfigName,DevDataValue,DevDataTime,DevName,DevMachineCode 
FROM TISP_Spot A
LEFT JOIN (SELECT * FROM(
SELECT A.C_SpotCode,A.F_Map_X AS ProductMapX ,A.F_Map_Y AS ProductMapY,D.C_Name AS DevDataConfigName,D.C_Code AS DevDataConfigCode, C.C_Value AS DevDataValue,C.D_CreateOn AS DevDataTime,B.C_Name AS DevName,B.C_MachineCode AS DevMachineCode  FROM TPRD_Product A
LEFT JOIN TDEV_Device B ON B.C_Code = A.C_DeviceCode
INNER JOIN TDEV_DevData C ON C.C_DeviceCode = B.C_Code
INNER JOIN TDEV_DevDataConfig D ON D.C_Code = C.C_ConfigCode
WHERE B.C_Status = '1' AND DATE_FORMAT(C.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) AND C.D_CreateOn = (SELECT MAX(D_CreateOn) FROM TDEV_DevData WHERE C_DeviceCode = C.C_DeviceCode AND C_ConfigCode = C.C_ConfigCode) ORDER BY C.D_CreateOn desc
)A GROUP BY A.C_SpotCode,A.DevDataConfigCode) K ON K.C_SpotCode = A.C_Code) K ON K.C_SpotCode = A.C_Code
LEFT JOIN (SELECT A.*
FROM TISP_Record A, (
SELECT C_SpotCode, max( D_CreateOn ) max_dateline
FROM TISP_Record R
WHERE DATE_FORMAT(R.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) || R.C_Status = '2' || R.C_Status = '3'  GROUP BY R.C_SpotCode
)B WHERE A.C_SpotCode = B.C_SpotCode AND A.D_CreateOn = B.max_dateline) B ON A.C_Code = B.C_SpotCode 
LEFT JOIN (SELECT A.*
FROM TMTN_DevOps A, (
SELECT C_SpotCode, max( D_CreateOn ) max_dateline
FROM TMTN_DevOps R
WHERE DATE_FORMAT(R.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) || R.C_Status = '1' || R.C_Status = '2' || R.C_Status = '3' || R.C_Status = '4'  GROUP BY R.C_SpotCode
)C WHERE A.C_SpotCode = C.C_SpotCode AND A.D_CreateOn = C.max_dateline) D ON A.C_Code = D.C_SpotCode 
LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy
)AA INNER JOIN TDEV_DevSpot P ON P.C_SpotCode = AA.C_Code
WHERE 1=1"; 
            // Store and area filters apply to the spot columns exposed by the derived table AA.
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql += " AND  AA.C_StoreCode = @StoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += " AND  P.C_DevStoreCode = @DevStoreCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND  AA.C_AreaCode = @AreaCode";
            }
            // A spot with several device readings comes back as several rows that repeat the spot
            // and record columns.
            IEnumerable<AllSpotRecordViewModel> modelItems = DbContext.Database.GetList<AllSpotRecordViewModel>(sql, parameters);
            // When the list is null or its first element is null, the task result is null rather
            // than an empty sequence, so callers must check for null.
            if (modelItems == null || modelItems.First() == null || !modelItems.Any())
            {
                return Task.FromResult<IEnumerable<AllSpotRecordWithDevViewModel>>(null);
            }

            // Grouping by C_Code merges each spot's rows: spot, record and maintenance fields come
            // from the first row, and each row adds one ProductDev. A spot returned on 3 rows (one
            // per device config) becomes one entry with 3 ProductDevs.
            IEnumerable<AllSpotRecordWithDevViewModel> result = modelItems.GroupBy(b => b.C_Code).Select(g => new AllSpotRecordWithDevViewModel()
            {
                C_Code = g.First().C_Code,
                C_StoreCode = g.First().C_StoreCode,
                C_AreaCode = g.First().C_AreaCode,
                F_Map_X = g.First().F_Map_X,
                F_Map_Y = g.First().F_Map_Y,
                C_Number = g.First().C_Number,
                C_Name = g.First().C_Name,
                C_Position = g.First().C_Position,
                C_QRCode = g.First().C_QRCode,
                C_GPS = g.First().C_GPS,
                C_Remark = g.First().C_Remark,
                C_ImageUrl = g.First().C_ImageUrl,
                C_CreateBy = g.First().C_CreateBy,
                D_CreateOn = g.First().D_CreateOn,
                C_LastUpdatedBy = g.First().C_LastUpdatedBy,
                D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                C_Status = g.First().C_Status,
                RecordCode = g.First().RecordCode,
                RecordDateTime = g.First().RecordDateTime,
                RecordStatus = g.First().RecordStatus,
                RecordUserName = g.First().RecordUserName,
                ProductDevs = g.Select(c => new ProductDev()
                {
                    ProductMapX = c.ProductMapX,
                    ProductMapY = c.ProductMapY,
                    DevDataConfigName = c.DevDataConfigName,
                    DevDataValue = c.DevDataValue,
                    DevDataTime = c.DevDataTime,
                    DevName = c.DevName,
                    DevMachineCode = c.DevMachineCode,

                }),
                DevOspStatus = g.First().DevOspStatus
            });
            // Paging runs after grouping, so PageSize counts spots, not SQL rows.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }
        /// <summary>
        /// Returns the user's most recent record created today at any spot of the given store,
        /// joined to that spot's details when the user is assigned to it.
        /// </summary>
        public Task<IEnumerable<AllSpotRecordViewModel>> GetUserSpotRecordAsync(UserSpotRecordSearchModel searchModel)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("userId",searchModel.userId),
                                             new MySqlParameter("StoreCode",searchModel.C_StoreCode)
                                    };
            // LIMIT 1 on the inner record query means at most one row comes back. The spot side is
            // a LEFT JOIN, so its columns are null when the record's spot is not among the user's
            // assignments in the store.
            string sql = @"SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM (SELECT * FROM TISP_Record WHERE  DATE_FORMAT(D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)  AND C_CreateBy = @userId AND C_SpotCode IN (SELECT C_Code FROM TISP_Spot WHERE C_StoreCode = @StoreCode) order by D_CreateOn desc limit 1) B LEFT JOIN (SELECT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code AND A0.C_UserCode = @userId AND A1.C_StoreCode =@StoreCode) A  ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy";
            
            IEnumerable<AllSpotRecordViewModel> modelItems;

            // Without pagination the full list is fetched; otherwise PageSize and PageIndex go to
            // the paging overload of GetList.
            if (!searchModel.IsPagination)
            {
                modelItems = DbContext.Database.GetList<AllSpotRecordViewModel>(sql, parameters);
            }
            else
            {
                modelItems = DbContext.Database.GetList<AllSpotRecordViewModel>(sql, parameters, searchModel.PageSize, searchModel.PageIndex);
            }

            return Task.FromResult(modelItems);
        }
        /// <summary>
        /// Counts the user's assigned spots that have at least one record created today at an
        /// active spot of the given store.
        /// </summary>
        public Task<int> GetUserTodaySpotRecordCountAsync(Guid id, string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("userId", id),
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // Each assigned spot is left-joined to today's records in the store, rows without a
            // record are dropped, and GROUP BY C_Code reduces each remaining spot to one row. The
            // outer COUNT(*) therefore counts spots, not records.
            string sql = @"SELECT COUNT(*) FROM (SELECT * FROM (SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM (SELECT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code AND A0.C_UserCode = @userId) A  LEFT JOIN (SELECT B.* from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1' AND DATE_FORMAT(B.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy WHERE B.C_ID IS NOT NULL) AA GROUP BY C_Code) BB";
            // The single scalar sits in the first cell of the first row.
            var count = DbContext.Database.SqlQuery(sql, parameters).Rows[0][0];
            return Task.FromResult(int.Parse(count.ToString()));
        }
        /// <summary>
        /// Counts the user's assigned spots in the store with no record created today at that spot
        /// while it is active.
        /// </summary>
        public Task<int> GetUserTodayNotSpotRecordCountAsync(Guid id, string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("userId", id),
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // After GROUP BY there is one row per assigned spot. COUNT(*) counts all of them and
            // COUNT(RecordCode) skips those whose RecordCode is null. With 5 assigned spots of
            // which 3 have a record today, the result is 5 - 3 = 2. A spot whose status is not '1'
            // never matches a record, so it counts as unrecorded.
            string sql = @"SELECT Count(*) - COUNT(RecordCode) FROM (SELECT * FROM (SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM (SELECT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code AND A0.C_UserCode = @userId AND A1.C_StoreCode = @storeCode) A  LEFT JOIN (SELECT B.* from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1' AND DATE_FORMAT(B.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy) AA GROUP BY C_Code) BB";
            var count = DbContext.Database.SqlQuery(sql, parameters).Rows[0][0];
            // Convert.ToInt32 turns the numeric scalar into an int.
            return Task.FromResult(Convert.ToInt32(count));
        }

        /// <summary>
        /// Counts, across all stores, spots assigned to at least one user that have no record
        /// today.
        /// </summary>
        public Task<int> GetAllTodayNotSpotRecordCountAsync()
        {
            // A spot assigned to several users appears once per assignment, and GROUP BY C_Code
            // merges these copies before the outer count keeps only spots with a null RecordCode.
            string sql = @"SELECT count(C_Code) FROM (SELECT * FROM (SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM (SELECT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code) A  LEFT JOIN (SELECT B.* from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_Status = '1' AND DATE_FORMAT(B.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy) AA GROUP BY C_Code) BB WHERE RecordCode IS NULL";
            var count = DbContext.Database.SqlQuery(sql, null).Rows[0][0];
            return Task.FromResult(int.Parse(count.ToString()));
        }
        /// <summary>
        /// Lists every record created today at an active spot that has at least one user
        /// assignment, one row per record.
        /// </summary>
        public Task<IEnumerable<AllSpotRecordViewModel>> GetUsersTodaySpotRecordsAsync()
        {
            // DISTINCT stops a spot with several assigned users from repeating each record. The
            // order follows the spot's own D_CreateOn, not the record time.
            string sql = @"SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM (SELECT DISTINCT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code) A  LEFT JOIN (SELECT B.* from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_Status = '1' AND DATE_FORMAT(B.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B ON A.C_Code = B.C_SpotCode LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy WHERE B.C_ID IS NOT NULL  order by A.D_CreateOn desc ";
            var modelItems = DbContext.Database.GetList<AllSpotRecordViewModel>(sql, null);

            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Produces one row per day for the last 30 days (today included) with counts of records at
        /// active spots.
        /// </summary>
        public Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync()
        {
            // The UNION ALL block builds a 30-row calendar from today minus 29 days to today, so
            // days without records still appear. Normal counts status '1', Abnormal counts '2' and
            // Total counts every joined record. A day with three '1' records and one '2' yields
            // Normal 3, Abnormal 1, Total 4; an empty day yields 0, 0, 0. SpecificDay is formatted
            // yyyyMMdd.
            string sql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, SUM(if(C_Status='1',1,0)) AS Normal, SUM(if(C_Status='2',1,0)) AS Abnormal, count(C_ID) as Total   from(
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 29 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 28 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 27 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 26 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 25 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 24 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 23 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 22 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 21 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 20 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 19 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 18 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 17 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 16 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 15 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 14 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 13 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 12 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 11 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 10 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 9 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 8 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 7 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 6 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 5 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 4 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 3 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 2 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 1 day) AS click_date UNION ALL
            SELECT
                DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date
            ) A LEFT JOIN (
SELECT B.* FROM TISP_Spot A
INNER JOIN TISP_Record B ON B.C_SpotCode = A.C_Code WHERE A.C_Status = '1'
            ) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";
            // No parameters are needed, so null is passed.
            var modelItems = DbContext.Database.GetList<TispRecord30DaysStatistics>(sql, null);

            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Produces seven daily rows (six days ago to today) counting TISP_RecordItem results in
        /// every store.
        /// </summary>
        public Task<IEnumerable<AlarmRecovery7DaysStatistics>> GetAlarmRecovery7DaysStatisticsAsync()
        {
            // Alarm counts item status '0' and Recovery counts '2'. Items are not filtered by spot
            // or store here, and calendar days with no items give zeros.
            string sql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, SUM(if(C_Status='0',1,0)) AS Alarm, SUM(if(C_Status='2',1,0)) AS Recovery From(
SELECT
    DATE_SUB(CURDATE(), INTERVAL 6 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 5 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 4 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 3 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 2 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 1 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 0 DAY) AS click_date
) A LEFT JOIN TISP_RecordItem B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";
            var modelItems = DbContext.Database.GetList<AlarmRecovery7DaysStatistics>(sql, null);

            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Counts today's records by status across all spots.
        /// </summary>
        public Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync()
        {
            // SUM over zero rows is NULL, so the CASE ISNULL wrapper makes a day without records
            // return 0 for Normal ('1') and Abnormal ('2').
            string sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Normal,CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Abnormal FROM TISP_Record WHERE DATE_FORMAT(D_CreateOn, '%Y%m%d') = DATE_FORMAT(CURDATE(), '%Y%m%d')";
            var modelItems = DbContext.Database.SqlQuery<TodaySpotStatistics>(sql, null).FirstOrDefault();
            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Counts today's record items by status across all spots.
        /// </summary>
        public Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync()
        {
            // Normal is status '1', Abnormal '0', ConfirmAbnormal '3' and Recovery '2'; each is
            // forced to 0 when there are no items today.
            string sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Normal,CASE WHEN ISNULL(SUM(if(C_Status='0',1,0))) THEN 0 ELSE SUM(if(C_Status='0',1,0)) END AS Abnormal ,CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS ConfirmAbnormal ,CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Recovery FROM TISP_RecordItem  WHERE DATE_FORMAT(D_CreateOn, '%Y%m%d') = DATE_FORMAT(CURDATE(), '%Y%m%d')";
            var modelItems = DbContext.Database.SqlQuery<TodaySpotContentStatistics>(sql, null).FirstOrDefault();
            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Produces one row per month for the last 12 months with the number of records created in
        /// that month.
        /// </summary>
        public Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync()
        {
            // Months are matched by year and month, and the key is yyyyMM. RecordCount counts
            // joined rows with a non-null C_Status, so months without records show 0, and records
            // whose status is null are left out.
            string sql = @"SELECT date_format(click_date,'%Y%m') AS SpecificMonth, SUM(if(ISNULL(C_Status) ,0,1)) AS RecordCount   from(
SELECT
    DATE_SUB(CURDATE(), INTERVAL 11 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 10 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 9 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 8 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 7 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 6 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 5 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 4 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 3 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 2 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 1 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 0 month) AS click_date
) A LEFT JOIN TISP_Record B ON  DATE_FORMAT(A.click_date, '%Y-%m') = DATE_FORMAT(B.D_CreateOn, '%Y-%m') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m')";
            var modelItems = DbContext.Database.GetList<Record12MonthStatistics>(sql, null);


            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Counts distinct active spots of the store that received at least one record today.
        /// </summary>
        public Task<int> GetAllTodaySpotRecordCountAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // count(DISTINCT B.C_SpotCode) counts a spot inspected several times today once.
            string sql = @"SELECT count(DISTINCT B.C_SpotCode ) FROM TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1' AND  DATE_FORMAT(B.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) ";
            var count = DbContext.Database.SqlQuery(sql, parameters).Rows[0][0];
            return Task.FromResult(int.Parse(count.ToString()));
        }
        /// <summary>
        /// Counts the store's user-assigned spots that have no record today while active.
        /// </summary>
        public Task<int> GetAllTodayNotSpotRecordCountAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // Today's records are first reduced to one row per spot and status by the inner GROUP
            // BY. Then each assigned spot is joined to them, collapsed per C_Code, and counted
            // only when no record matched.
            string sql = @"SELECT count(C_Code) FROM (SELECT * FROM (SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName 
FROM (SELECT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code AND A1.C_StoreCode = @storeCode) A  
LEFT JOIN (SELECT B.* from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode 
WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1' AND DATE_FORMAT(B.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) GROUP BY C.C_Code,B.C_Status) B ON A.C_Code = B.C_SpotCode 
LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy) AA GROUP BY C_Code) BB WHERE RecordCode IS NULL";
            var count = DbContext.Database.SqlQuery(sql, parameters).Rows[0][0];
            return Task.FromResult(int.Parse(count.ToString()));
        }
        /// <summary>
        /// Lists today's records at active spots of the store, either for everyone or only those
        /// created by the given user, newest first.
        /// </summary>
        public Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodaySpotRecordsAsync(Guid id, string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("userId", id),
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            string sql = string.Empty;
            // Guid.Empty selects records by any creator; the userId parameter is still passed but
            // unused in that branch.
            if (id == Guid.Empty)
            {
                sql = @"
SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName 
FROM (SELECT * FROM TISP_Record WHERE  DATE_FORMAT(D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B 
INNER JOIN (SELECT * FROM TISP_Spot WHERE C_StoreCode = @storeCode AND C_Status = '1') A
ON A.C_Code = B.C_SpotCode 
LEFT JOIN TSYS_User C 
ON C.C_UserID = B.C_CreateBy
order by B.D_CreateOn desc";
            }
            else
            {
                sql = @"
SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName 
FROM (SELECT * FROM TISP_Record WHERE C_CreateBy = @userId AND  DATE_FORMAT(D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B 
INNER JOIN (SELECT * FROM TISP_Spot WHERE C_StoreCode = @storeCode AND C_Status = '1') A
ON A.C_Code = B.C_SpotCode 
LEFT JOIN TSYS_User C 
ON C.C_UserID = B.C_CreateBy
order by B.D_CreateOn desc";
            }

            var modelItems = DbContext.Database.GetList<AllSpotRecordViewModel>(sql, parameters);

            return Task.FromResult(modelItems);
        }
        /// <summary>
        /// Lists spots of the store that have no record today, either all active spots or only the
        /// active spots assigned to the given user.
        /// </summary>
        public Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodayNotSpotRecordsAsync(Guid id, string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("userId", id),
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            string sql = string.Empty;
            // Guid.Empty selects the store-wide query and ignores userId.
            if (id == Guid.Empty)
            {
                // Candidate spots are active spots of the store that have at least one
                // TISP_SpotContent row. A spot repeats once per content row, and GROUP BY C_Code
                // collapses the repeats. Only spots left with a null RecordCode are returned, so
                // their record columns are null.
                sql = @"SELECT * FROM 
(SELECT * FROM 
(SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM 
(SELECT p.* FROM TISP_SpotContent c LEFT JOIN TISP_Spot p on (p.C_Code=c.C_SpotCode) WHERE p.C_StoreCode =@storeCode AND p.C_Status = '1') A 
LEFT JOIN (SELECT * FROM TISP_Record WHERE  DATE_FORMAT(D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B ON A.C_Code = B.C_SpotCode 
LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy) AA GROUP BY C_Code) BB WHERE RecordCode IS NULL ";
            }
            else
            {
                // Candidate spots are the user's active assignments in the store; spots left
                // without a matching record today are returned with null record columns.
                sql = @"SELECT * FROM 
(SELECT * FROM 
(SELECT A.*,B.C_ID AS RecordCode,B.D_CreateOn AS RecordDateTime,B.C_Status AS RecordStatus,C.C_Name AS RecordUserName FROM 
(SELECT A1.* FROM TISP_SpotUser A0,TISP_Spot A1 WHERE A0.C_SpotCode = A1.C_Code AND A0.C_UserCode = @userId AND A1.C_StoreCode = @storeCode AND A1.C_Status = '1') A  
LEFT JOIN (SELECT * FROM TISP_Record WHERE  DATE_FORMAT(D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY)) B ON A.C_Code = B.C_SpotCode 
LEFT JOIN TSYS_User C ON C.C_UserID = B.C_CreateBy) AA GROUP BY C_Code) BB WHERE RecordCode IS NULL ";
            }

            var modelItems = DbContext.Database.GetList<AllSpotRecordViewModel>(sql, parameters);

            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Store-scoped version of the 30-day breakdown, counting only records at active spots of
        /// the given store.
        /// </summary>
        public Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // Same 30-day calendar and counting rules as the unscoped overload; the store filter
            // sits inside the joined subquery, so days without records still produce zero rows.
            string sql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, SUM(if(C_Status='1',1,0)) AS Normal, SUM(if(C_Status='2',1,0)) AS Abnormal, count(C_ID) as Total   from(
SELECT
    DATE_SUB(CURDATE(), INTERVAL 29 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 28 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 27 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 26 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 25 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 24 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 23 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 22 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 21 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 20 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 19 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 18 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 17 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 16 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 15 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 14 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 13 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 12 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 11 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 10 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 9 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 8 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 7 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 6 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 5 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 4 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 3 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 2 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 1 day) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date
) A LEFT JOIN (
SELECT B.* FROM TISP_Spot A
INNER JOIN TISP_Record B ON B.C_SpotCode = A.C_Code WHERE A.C_StoreCode = @storeCode AND A.C_Status = '1'
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";
            var modelItems = DbContext.Database.GetList<TispRecord30DaysStatistics>(sql, parameters);

            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Store-scoped version of the 7-day alarm and recovery counts.
        /// </summary>
        public Task<IEnumerable<AlarmRecovery7DaysStatistics>> GetAlarmRecovery7DaysStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // Items are traced to their store through TISP_Record and TISP_Spot. The WHERE on the
            // spot columns drops items whose record or spot cannot be found. Calendar days without
            // items still give zeros.
            string sql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, SUM(if(C_Status='0',1,0)) AS Alarm, SUM(if(C_Status='2',1,0)) AS Recovery From(
SELECT
    DATE_SUB(CURDATE(), INTERVAL 6 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 5 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 4 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 3 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 2 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 1 DAY) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 0 DAY) AS click_date
) A LEFT JOIN (SELECT A.D_CreateOn,A.C_Status FROM TISP_RecordItem A LEFT JOIN TISP_Record B ON B.C_ID = A.C_RecordCode LEFT JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode = @storeCode AND C.C_Status = '1' ) B 
ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";
            var modelItems = DbContext.Database.GetList<AlarmRecovery7DaysStatistics>(sql, parameters);

            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Counts today's Normal and Abnormal at active spots of the store, per spot rather than
        /// per record.
        /// </summary>
        public Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // GROUP BY C.C_Code, B.C_Status keeps one row per spot and status before counting. A
            // spot with three '1' records and one '2' record today adds 1 to Normal and 1 to
            // Abnormal, unlike the unscoped overload, which counts every record.
            string sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Normal,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Abnormal 
FROM (SELECT C.C_Code, B.* from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode 
 WHERE C.C_StoreCode =@storeCode AND  C.C_Status = '1' AND DATE_FORMAT(B.D_CreateOn, '%Y%m%d') = DATE_FORMAT(CURDATE(), '%Y%m%d') GROUP BY C.C_Code, B.C_Status) A 
";
            var modelItems = DbContext.Database.SqlQuery<TodaySpotStatistics>(sql, parameters).FirstOrDefault();
            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Counts today's record items by status at active spots of the store.
        /// </summary>
        public Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // Items are linked to the store through their record's spot. The status mapping and
            // the NULL-to-0 handling are the same as in the unscoped overload.
            string sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Normal,
CASE WHEN ISNULL(SUM(if(C_Status='0',1,0))) THEN 0 ELSE SUM(if(C_Status='0',1,0)) END AS Abnormal ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS ConfirmAbnormal ,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Recovery 
FROM (
SELECT A.D_CreateOn,A.C_Status FROM TISP_RecordItem A LEFT JOIN TISP_Record B ON B.C_ID = A.C_RecordCode 
LEFT JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1'
AND DATE_FORMAT(A.D_CreateOn, '%Y%m%d') = DATE_FORMAT(CURDATE(), '%Y%m%d')
)A  
";
            var modelItems = DbContext.Database.SqlQuery<TodaySpotContentStatistics>(sql, parameters).FirstOrDefault();
            return Task.FromResult(modelItems);
        }

        /// <summary>
        /// Store-scoped version of the 12-month record count, limited to active spots of the store.
        /// </summary>
        public Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parameters = {
                                             new MySqlParameter("storeCode", storeCode)
                                         };
            // The key here uses '%m' only, so SpecificMonth holds a two-digit month such as '03'
            // without the year, unlike the yyyyMM key of the unscoped overload.
            string sql = @"SELECT date_format(click_date,'%m') AS SpecificMonth, SUM(if(ISNULL(C_Status) ,0,1)) AS RecordCount   from(
SELECT
    DATE_SUB(CURDATE(), INTERVAL 11 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 10 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 9 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 8 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 7 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 6 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 5 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 4 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 3 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 2 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 1 month) AS click_date UNION ALL
SELECT
    DATE_SUB(CURDATE(), INTERVAL 0 month) AS click_date
) A LEFT JOIN (SELECT B.D_CreateOn,B.C_Status,B.C_ID from TISP_Record B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1') B ON  DATE_FORMAT(A.click_date, '%Y-%m') = DATE_FORMAT(B.D_CreateOn, '%Y-%m') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m')";
            var modelItems = DbContext.Database.GetList<Record12MonthStatistics>(sql, parameters);


            return Task.FromResult(modelItems);
        }
    }
}
