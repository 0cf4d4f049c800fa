/*
 * Reads a single store's repair orders and turns them into dashboard counts and a filtered list
 * that can be paged. Each method builds parameterized MySQL text, runs it synchronously on the
 * shared DbContext, and wraps the result in a task that is already complete. Every query reaches
 * the store through TDEV_DevStore, matching an order's C_DevStoreCode to C_ID and filtering on
 * C_StoreCode. The list query also writes the unpaged row count back into the search model, so
 * callers read TotalCount from the object they passed in.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 巡更维修单仓储实现
    /// </summary>
    public class TmtnRepairOrderRepository : RepositoryBase<TMTN_RepairOrder, string>, ITmtnRepairOrderRepository
    {
        public TmtnRepairOrderRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }

        /// <summary>
        /// 获取巡更维修单统计信息
        /// </summary>
        /// <returns></returns>
        public Task<RepairStatistics> GetRepairStatisticsAsync(string storeCode)
        {

            var param = new MySqlParameter[]
            {
                new MySqlParameter("storeCode",storeCode)
            };
            // Each column counts the rows with one status code, '1' through '7', which map in
            // order to Approval, Confirm, RepairOn, Complete, Cancel, RepairRework and
            // RepairCompleted. The ISNULL wrapper turns the NULL that SUM returns over zero rows
            // into 0. Only orders created in the last six months count, and only on device-store
            // rows whose status is not '0'. For example, three status '4' orders and one '5' order
            // give Complete 3, Cancel 1 and 0 in every other column.
            string sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Approval,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Confirm ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS RepairOn ,
CASE WHEN ISNULL(SUM(if(C_Status='4',1,0))) THEN 0 ELSE SUM(if(C_Status='4',1,0)) END AS Complete,
CASE WHEN ISNULL(SUM(if(C_Status='5',1,0))) THEN 0 ELSE SUM(if(C_Status='5',1,0)) END AS Cancel,
CASE WHEN ISNULL(SUM(if(C_Status='6',1,0))) THEN 0 ELSE SUM(if(C_Status='6',1,0)) END AS RepairRework,  
CASE WHEN ISNULL(SUM(if(C_Status='7',1,0))) THEN 0 ELSE SUM(if(C_Status='7',1,0)) END AS RepairCompleted   
FROM (
SELECT A.C_Status from TMTN_RepairOrder A
INNER JOIN TDEV_DevStore B
ON A.C_DevStoreCode = B.C_ID
WHERE B.C_StoreCode = @storeCode AND B.C_Status != '0' AND A.D_CreateOn >= date_sub(NOW(),INTERVAL 6 MONTH)
)C
";
            // An aggregate with no GROUP BY returns exactly one row, so FirstOrDefault takes that
            // row.
            var info = DbContext.Database.SqlQuery<RepairStatistics>(sql,param).FirstOrDefault();
            return Task.FromResult(info);
        }
        /// <summary>
        /// 获取近12个月的记录
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<Record12MonthStatistics>> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            var param = new MySqlParameter[]
            {
                new MySqlParameter("storeCode",storeCode)
            };
            // The union builds twelve anchor dates, from today minus 11 months to today, giving
            // one row per month. Orders are left-joined to them on year and month. A month with no
            // orders still returns RecordCount 0, because CASE falls to ELSE on a NULL status.
            // Only status 4 is counted. SpecificMonth holds the two-digit month without the year,
            // while the grouping uses both year and month. The WHERE on D.C_StoreCode drops orders
            // that have no matching device store.
            string sql = @"SELECT date_format(click_date,'%m') AS SpecificMonth, SUM(CASE C_Status WHEN 4 THEN 1 ELSE 0 END) AS RecordCount   from(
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
) A LEFT JOIN (SELECT R.D_CreateOn,R.C_Status from TMTN_RepairOrder R  LEFT JOIN TDEV_DevStore D ON R.C_DevStoreCode = D.C_ID WHERE D.C_StoreCode = @storeCode) B ON  DATE_FORMAT(A.click_date, '%Y-%m') = DATE_FORMAT(B.D_CreateOn, '%Y-%m') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m')";
            var info = DbContext.Database.GetList<Record12MonthStatistics>(sql, param);
            return Task.FromResult(info);
        }

        /// <summary>
        /// 获取近30天的记录
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<TispRecord30DaysStatistics>> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            var param = new MySqlParameter[]
            {
                new MySqlParameter("storeCode",storeCode)
            };
            // The union builds thirty anchor days, from today minus 29 to today. The store's
            // orders on device-store rows with status '1' are left-joined to them by calendar
            // date. Normal counts status '4', Abnormal counts status '3', and Total counts matched
            // order ids, since COUNT skips the NULL C_ID of unmatched days. For example, a day
            // with two '4' orders and one '2' order gives 2, 0, 3, and a day with no orders gives
            // 0, 0, 0.
            string sql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, SUM(if(C_Status='4',1,0)) AS Normal, SUM(if(C_Status='3',1,0)) AS Abnormal, count(C_ID) as Total   from(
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
SELECT B.* FROM TDEV_DevStore A
INNER JOIN TMTN_RepairOrder B ON B.C_DevStoreCode = A.C_ID WHERE A.C_StoreCode = @storeCode AND A.C_Status = '1'
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d') GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";
            var info = DbContext.Database.GetList<TispRecord30DaysStatistics>(sql, param);
            return Task.FromResult(info);
        }
        /// <summary>
        /// 维修单查询
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TmtnRepairOrderRecordDetailViewMode>> GetRecordsConditionAsync(TmtnRepairOrderRecordSearchModel searchModel, string licenseCode)
        {
            // Every parameter is supplied even when its filter is never appended, because the SQL
            // text is put together after this array. The two LIKE values are wrapped in % so they
            // match anywhere in the column.
            var param = new[]
            {
                new MySqlParameter("spotCode", searchModel.C_SpotID),
                new MySqlParameter("userCode", searchModel.C_UserID),
                new MySqlParameter("areaCode", searchModel.C_AreaCode),
                new MySqlParameter("StoreCode", searchModel.C_StoreCode),
                new MySqlParameter("DevStoreCode", searchModel.C_DevStoreCode),
                new MySqlParameter("Status", searchModel.C_Status),
                new MySqlParameter("RepairOrderCode", "%"+searchModel.C_RepairOrderCode+"%"),
                new MySqlParameter("name", "%"+searchModel.C_Name+"%"),
                new MySqlParameter("Start", searchModel.Start),
                new MySqlParameter("End", searchModel.End)
            };
            // The joins add device-store and template details and creator and updater names to
            // each order. The spot joins exist only for the QR-code filter, and they can repeat an
            // order once for each linked spot. F is a LEFT JOIN, but the WHERE on F.C_StoreCode
            // still keeps only orders whose device store belongs to the requested store.
            var sql = $@"
SELECT A.*,F.C_Url AS DevStoreImage,F.C_Name AS DevName,F.C_NumberCode AS DevNumberCode,F.C_OpsTempCode,F.C_PlanTempCode,F.C_RepairTempCode,F.C_RunTempCode,E.C_ImagePath AS DevTempImage, E.C_Manufacturer,E.C_Parameter,E.C_Marker ,D.C_Name AS CreateByName,C.C_Name AS LastUpdatedByName 
FROM TMTN_RepairOrder A  
LEFT JOIN TDEV_DevStore F ON F.C_ID = A.C_DevStoreCode
LEFT JOIN TDEV_DevSpot A0 ON A0.C_DevStoreCode = A.C_DevStoreCode  LEFT JOIN TISP_Spot B0 ON A0.C_SpotCode = B0.C_Code 
LEFT JOIN TDEV_DeviceTemplate E ON E.C_ID = F.C_DevTempCode
LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy 
LEFT JOIN TSYS_User C ON C.C_UserID = A.C_LastUpdatedBy 
WHERE F.C_StoreCode = @StoreCode   
";
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                // The value matches either the order's device-store id or the QR code of a spot
                // linked to that device store.
                sql += @" AND (A.C_DevStoreCode = @DevStoreCode OR B0.C_QRCode = @DevStoreCode)";
            }
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                // The literal "!1" selects every status except 1; any other value is matched
                // exactly.
                if (searchModel.C_Status == "!1")
                {
                    sql += $" AND A.C_Status != 1 ";
                }
                else
                {
                    sql += $" AND A.C_Status = @Status ";
                }
            }

            if (!string.IsNullOrEmpty(searchModel.C_RepairOrderCode))
            {
                sql += @" AND A.C_ID Like @RepairOrderCode";
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sql += @" AND A.C_Name Like @name ";
            }

            // The date filter needs both bounds. If either is left at DateTime.MinValue, no date
            // condition is added. BETWEEN includes both ends.
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sql += " AND A.D_CreateOn BETWEEN @Start AND @End";
            }


            // Grouping by order id folds the duplicate rows from the spot joins into one row per
            // order, and the newest orders come first.
            sql += " GROUP BY A.C_ID  ORDER BY A.D_CreateOn DESC";

            var info = DbContext.Database.GetList<TmtnRepairOrderRecordDetailViewMode>(sql, param);
            // TotalCount is the row count before paging; a null first element counts as 0 rows.
            searchModel.TotalCount = info.First() != null ? info.ToList().Count : 0;
            // PageIndex starts at 1. For example, PageIndex 3 with PageSize 20 skips 40 rows and
            // takes the next 20.
            return Task.FromResult(searchModel.IsPagination
                ? info.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize)
                : info);
        }
    }
}
