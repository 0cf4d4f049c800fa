/*
 * Reads maintenance work orders, repair orders and inspection records from MySQL with hand-written
 * SQL and maps the rows into statistics or view-model types. Store and device-store codes from the
 * caller are passed as MySqlParameter values. Optional filters are added to the WHERE clause only
 * when the matching search field is non-empty. Two methods build a fixed calendar of the last 30
 * days or 12 months and left-join order rows onto it, so quiet periods still yield rows with zero
 * counts. Each method returns Task.FromResult over the GetList result, and the paged image query
 * also writes TotalCount back onto the search model it receives.
 */
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// Each query goes through DbContext.Database.GetList with raw SQL and projects into a
    /// statistics or view-model type rather than the TMTN_DevOps entity.
    /// </summary>
    public class TmtnDevOpsRepository : RepositoryBase<TMTN_DevOps, string>, ITmtnDevOpsRepository
    {
        public TmtnDevOpsRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }

        /// <summary>
        /// 获取叮咚管家运维点30天维保记录内容
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            // @storeCode is used in the inner subquery, which keeps only orders whose spot belongs
            // to that store and has spot status '1'.
            var parameters = new MySqlParameter[] { new MySqlParameter("storeCode", storeCode) };
            // The derived table yields 30 dates, CURDATE() minus 29 through minus 0. A day with no
            // orders still gets one row from the LEFT JOIN with NULL columns: count(C_ID) skips
            // the NULL and each SUM(if(...)) adds 0, so Total, Normal and Abnormal are all 0. Days
            // are matched and grouped on the %Y-%m-%d text, while SpecificDay is returned as
            // %Y%m%d. Statuses other than '3' and '4' raise only Total; for example, one '4', one
            // '3' and one '2' order on a day give Normal 1, Abnormal 1, Total 3.
            var sql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, SUM(if(C_Status='4',1,0)) AS Normal, SUM(if(C_Status='3',1,0)) AS Abnormal, count(C_ID) as Total   from(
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
INNER JOIN TMTN_DevOps B ON B.C_SpotCode = A.C_Code WHERE A.C_StoreCode = @storeCode AND A.C_Status = '1'
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";
         
            // The method is not async. Task.FromResult wraps the GetList result in an already
            // completed task, and the same pattern ends every method below.
            var result = DbContext.Database.GetList<TispRecord30DaysStatistics>(sql,parameters);
            return Task.FromResult(result);
        }

        /// <summary>
        /// 获取设备运维全屏数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevOpsFullScreenRecord>> GetDevOpsFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            // The parameter is always supplied, but @devStoreCode appears in the SQL only when
            // C_DevStoreCode is non-empty; otherwise orders for every device store come back.
            var parameters = new MySqlParameter[] { new MySqlParameter("devStoreCode", searchModel.C_DevStoreCode)};
            #region Sql
            // 维保工单
            var sql =
               "SELECT 2 as \"Type\",store.C_Name as StoreName,ops.D_CreateOn as RecordTime,us.C_Name UserName,CAST(ops.C_Status as SIGNED) Status,ops.C_ID Id \r\n" +
               "FROM TMTN_DevOps ops  -- 维保工单\r\n" +
               "-- inner JOIN TMTN_DevOpsRecord record on ops.C_ID =record.C_DevOpsCode  -- 维保记录 \r\n" +
               "LEFT JOIN TDEV_DevSpot spot on spot.C_SpotCode = ops.C_SpotCode -- 业主设备运维点表\r\n" +
               "LEFT JOIN TDEV_DevStore store on store .C_ID =spot.C_DevStoreCode -- 业主设备表\r\n" +
               "LEFT JOIN TSYS_User us on us .C_UserID = ops.C_CreateBy -- 用户表\r\n" +
               "WHERE 1=1";

            // Filtering on spot.C_DevStoreCode makes the LEFT JOIN to TDEV_DevSpot act as an inner
            // join, so orders with no device-spot row are dropped when the filter is applied and
            // kept with a NULL StoreName when it is not. Type is the constant 2 here, 3 for repair
            // orders and 1 for inspection records, so rows from the three full-screen queries can
            // be told apart even though they share DevOpsFullScreenRecord.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += $" AND  spot.C_DevStoreCode = @devStoreCode";
            }

            // Orders with status '0' are excluded whether or not the store filter was added, and
            // the newest update comes first.
            sql += $" AND ops.C_Status <> '0' ORDER BY ops.D_LastUpdatedOn DESC";
            #endregion

            var result = DbContext.Database.GetList<DevOpsFullScreenRecord>(sql, parameters);
            return Task.FromResult(result);
        }

        /// <summary>
        /// 获取设备报修全屏数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevOpsFullScreenRecord>> GetDevRepairFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            // The same optional-filter pattern is used here, but the device store is read from the
            // repair order's own C_DevStoreCode, so filtering needs no spot join.
            var parameters = new MySqlParameter[] { new MySqlParameter("devStoreCode", searchModel.C_DevStoreCode) };
            #region Sql
            //设备报修
            var sql =
               "  SELECT 3 as \"Type\",b.C_Name as StoreName,a.D_CreateOn as RecordTime,f.C_Name UserName,CAST(a.C_Status as SIGNED) Status,a.C_ID Id \r\n" +
               " FROM TMTN_RepairOrder a\r\n" +
               " LEFT JOIN TDEV_DevStore b on a.C_DevStoreCode =b.C_ID \r\n" +
               " LEFT JOIN TSYS_User f on f.C_UserID = a.C_LastUpdatedBy\r\n" +
               " WHERE 1=1 ";

            // UserName comes from C_LastUpdatedBy rather than the creator used in the other two
            // full-screen queries, and rows are sorted by last update.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += $" AND  a.C_DevStoreCode = @devStoreCode";
            }

            sql += $" ORDER BY a.D_LastUpdatedOn DESC";
            #endregion
            var result = DbContext.Database.GetList<DevOpsFullScreenRecord>(sql, parameters);
            return Task.FromResult(result);
        }

        /// <summary>
        /// 获取设备巡检全屏数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevOpsFullScreenRecord>> GetISPRecordAsync(DevOpsItemSearchModel searchModel)
        {
            // Inspection records reach a device store through two hops, record to TISP_Spot to
            // TDEV_DevSpot, so StoreName is NULL when either link is missing.
            var parameters = new MySqlParameter[] { new MySqlParameter("devStoreCode", searchModel.C_DevStoreCode) };
            #region Sql
            //巡检记录表
            var sql =
               "SELECT 1 as \"Type\",store.C_Name as StoreName,record.D_CreateOn as RecordTime,f.C_Name UserName,CAST(record.C_Status as SIGNED) Status,CAST(record.C_ID as char) Id \r\n" +
               "FROM TISP_Record record\r\n" +
               "LEFT JOIN TISP_Spot spot ON record.C_SpotCode =spot.C_Code\r\n" +
               "LEFT JOIN TDEV_DevSpot devSpot on devSpot.C_SpotCode = spot.C_Code  -- 业主设备运维点表\r\n" +
               "LEFT JOIN TDEV_DevStore store on store .C_ID =devSpot.C_DevStoreCode -- 业主设备表\r\n" +
               "LEFT JOIN TSYS_User f on f.C_UserID = record .C_CreateBy \r\n" +
               "WHERE 1=1 ";

            // As in the maintenance query, this filter drops records that have no device-spot
            // link. Id is cast to char, so it comes back as text.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += $" AND  devSpot.C_DevStoreCode = @devStoreCode";
            }

            // This query sorts by creation time rather than last update, and it excludes no
            // status.
            sql += $" ORDER BY record.D_CreateOn DESC";
            #endregion

            var result = DbContext.Database.GetList<DevOpsFullScreenRecord>(sql, parameters);
            return Task.FromResult(result);
        }
        /// <summary>
        /// 获取叮咚管家运维点12月维保记录内容
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            // The same store and spot-status '1' restriction as in the 30-day query applies here.
            var parameters = new MySqlParameter[] { new MySqlParameter("storeCode", storeCode) };

            // Subtracting 0 to 11 months from CURDATE() gives one date inside each of the last 12
            // calendar months. MySQL clamps the day when needed, so the 31st minus one month lands
            // on the last day of a shorter month, and no month is skipped or repeated. Grouping is
            // by %Y-%m, but SpecificMonth holds only %m, so if the current month is March the rows
            // run from April to March with labels 04 to 12 then 01 to 03 and no year. Only orders
            // with C_Status 4 are counted, so a month with none reports 0.
            var sql = @"SELECT date_format(click_date,'%m') AS SpecificMonth, SUM(CASE C_Status WHEN 4 THEN 1 ELSE 0 END) AS RecordCount   from(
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
) A LEFT JOIN (SELECT B.D_CreateOn,B.C_Status,B.C_ID from TMTN_DevOps B INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1') B ON  DATE_FORMAT(A.click_date, '%Y-%m') = DATE_FORMAT(B.D_CreateOn, '%Y-%m') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m')";

            var result = DbContext.Database.GetList<Record12MonthStatistics>(sql, parameters);
            return Task.FromResult(result);
        }

        /// <summary>
        /// 获取工单图片
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TmtnDevOpsWithImageViewModel>> GetDevOpsWithImageAsync(TmtnDevOpsOrderSearchModel searchModel)
        {
            // All three parameters are always bound, and each condition below is appended only
            // when its field is non-empty, so an empty search model returns every order.
            var parameters = new MySqlParameter[] { new MySqlParameter("DevStoreCode", searchModel.C_DevStoreCode),
            new MySqlParameter("StoreCode",searchModel.C_StoreCode),
            new MySqlParameter("Status",searchModel.C_Status)};

            var sql = @"SELECT A.*,H.C_ID AS DevStoreCode,H.C_Name AS DevStoreName,H.C_NumberCode AS DevStoreNumberCode,C.C_Name AS SpotName,G.C_Name AS UserName,H.C_Url AS DevUrl
FROM TMTN_DevOps A
LEFT JOIN TISP_Spot C ON C.C_Code = A.C_SpotCode
LEFT JOIN TDEV_DevSpot D ON D.C_SpotCode = C.C_Code 
LEFT JOIN TDEV_DevStore H ON H.C_ID = D.C_DevStoreCode
LEFT JOIN TSYS_User G ON G.C_UserID = A.C_CreateBy
WHERE 1=1";

            // StoreCode is matched against the device store H, so with this filter any order
            // lacking a spot, device-spot or device-store link drops out.
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql += $" AND  H.C_StoreCode = @StoreCode";
            }

            // The status is compared as the text given in the search model.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql += $" AND  A.C_Status = @Status";
            }

            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql += $" AND H.C_ID = @DevStoreCode";
            }

            sql += $" ORDER BY A.D_CreateOn DESC";

            var result = DbContext.Database.GetList<TmtnDevOpsWithImageViewModel>(sql, parameters);

            // TotalCount is written onto the caller's search model before paging: 0 when there are
            // no rows, otherwise the full unpaged row count.
            searchModel.TotalCount = result.FirstOrDefault() != null ? result.ToList().Count : 0;

            // Paging happens in memory after all matching rows are fetched. PageIndex is 1-based,
            // so PageIndex 3 with PageSize 10 skips 20 rows and returns rows 21 to 30; with
            // IsPagination false the whole list is returned.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }

    }
}
