/*
 * Serves large-screen records and builds counts of TMTN_DevOps, TMTN_RepairOrder and TISP_Record
 * rows for a device store, by day or by status. Every method writes its own MySQL text and binds
 * inputs as named MySqlParameter values. It runs the query synchronously through
 * DbContext.Database.GetList or SqlQuery and wraps the result in an already completed Task. The
 * day-series methods build a derived table of calendar dates ending today and LEFT JOIN the
 * records onto it by creation day, so each day in the window gets a row even when it has no
 * records. The methods share no state except the DbContext passed to the base class.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS
{
    /// <summary>
    /// Repository for TLGS_LargeScreen keyed by string. The query methods below call
    /// DbContext.Database directly with hand-written SQL.
    /// </summary>
    public class LGSLargeScreenRepository : RepositoryBase<TLGS_LargeScreen, string>, ILGSLargeScreenRepository
    {
        public LGSLargeScreenRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Filters large screens, joined with their store name, by optional status, name substring,
        /// store code and id, newest first. It stores the unpaged count on searchModel.TotalCount
        /// and, when IsPagination is set, returns one page.
        /// </summary>
        public Task<IEnumerable<LargeScreenViewModel>> GetConditionAsync(LargeScreenSearch searchModel)
        {
            // All four parameters are always bound. Only the conditions appended below mention
            // them, so a filter left empty has no effect on the SQL text.
            var paras = new MySqlParameter[4];
            paras[0] = new MySqlParameter("Status", searchModel?.C_Status);
            // Wraps the name in wildcards, so "ab" becomes "%ab%" and LIKE matches it anywhere in
            // C_Name.
            paras[1] = new MySqlParameter("name", "%" + searchModel?.C_Name + "%");
            paras[2] = new MySqlParameter("StoreCode", searchModel?.C_StoreCode);
            paras[3] = new MySqlParameter("Id ", searchModel?.C_ID);

            StringBuilder strSql = new StringBuilder();
            // Wrapping the join in the derived table tab lets the filters and ORDER BY use bare
            // column names. Inside tab, C_Name is the large screen's own name, and the store's
            // name appears only as C_StoreName. "where 1=1" lets every optional condition start
            // with " and".
            strSql.Append($"select * from (\r\nselect l.*,s.C_Name as C_StoreName\r\nfrom TLGS_LargeScreen l\r\nLEFT JOIN TPNT_Store s on (l.C_StoreCode=s.C_Code)\r\n) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                strSql.Append($" and C_Status=@Status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                strSql.Append($" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                strSql.Append($" and C_StoreCode=@StoreCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                strSql.Append($" and C_ID=@Id ");
            }
            // Ordering happens in SQL, but paging happens in memory below. The page therefore
            // comes from the already sorted full list.
            strSql.Append($" order by D_CreateOn desc ");
            // Loads every row that matches the filters. The page is cut out of this full result
            // afterwards.
            var result = DbContext.Database.GetList<LargeScreenViewModel>(strSql.ToString(), paras);
            // The count is taken before paging, so it reflects all matching rows. It is 0 when the
            // first element is null.
            searchModel.TotalCount = result.First()==null?0:result.ToList().Count;
            // A result that is only a single null element counts as no data and becomes null. The
            // ?. on the return line then passes null through instead of paging.
            if (result.Count()==1 && result.First()==null)
            {
                result = null;
            }

            // PageIndex starts at 1. For example, PageIndex 3 with PageSize 10 skips 20 rows and
            // returns rows 21 to 30.
            return Task.FromResult(searchModel.IsPagination ? result?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }

        /// <summary>
        /// 获取运维,维修,巡店30天统计数据
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP30DaysStatistics(string DevStoreCode)
        {
      
            // The single store code is bound once as @devStoreCode, and all three joined
            // subqueries refer to it.
            var paras = new MySqlParameter[1];
            paras[0] = new MySqlParameter("devStoreCode", DevStoreCode);
    
            // Dates run from CURDATE minus 29 up to minus 0, which is 30 days including today;
            // SpecificDay is each date as eight digits, year, month, day. The three LEFT JOINs all
            // match on the same day, so a day's joined rows are a cross product. For example, 2
            // DevOps rows and 3 repair rows give 6 rows, so count(DISTINCT C_ID) is needed to
            // report DevOpsTotal 2 and RepairOrderTotal 3. DevOps and repair rows count status '4'
            // as Normal and '3' as Abnormal; ISP rows count '1' as Normal and '2' as Abnormal.
            var strSql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, 
count(DISTINCT if(B.C_Status='4',B.C_ID,NULL)) AS DevOpsNormal, count(DISTINCT if(B.C_Status='3',B.C_ID,NULL)) AS DevOpsAbnormal, count(DISTINCT B.C_ID) as DevOpsTotal, 
count(DISTINCT if(B1.C_Status='4',B1.C_ID,NULL)) AS RepairOrderNormal, count(DISTINCT if(B1.C_Status='3',B1.C_ID,NULL)) AS RepairOrderAbnormal, count(DISTINCT B1.C_ID) as RepairOrderTotal,
count(DISTINCT if(B2.C_Status='1',B2.C_ID,NULL)) AS ISPNormal, count(DISTINCT if(B2.C_Status='2',B2.C_ID,NULL)) AS ISPAbnormal, count(DISTINCT B2.C_ID) as ISPTotal 
from(
SELECT DATE_SUB(CURDATE(), INTERVAL 29 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 28 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 27 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 26 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 25 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 24 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 23 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 22 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 21 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 20 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 19 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 18 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 17 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 16 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 15 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 14 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 13 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 12 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 11 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 10 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 9 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 8 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 7 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 6 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 5 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 4 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 3 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 2 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 1 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date
) A ";
            // Rows with C_Status '0' are left out of all three sources. DevOps and ISP rows reach
            // the store through TDEV_DevSpot spot codes, and repair orders through their own
            // C_DevStoreCode. Both sides are formatted to a year-month-day string, so the time of
            // day in D_CreateOn does not matter. GROUP BY returns one row per date.
            strSql = strSql + @"
LEFT JOIN ( SELECT * FROM TMTN_DevOps WHERE  C_Status!='0' AND  C_SpotCode in (select C_SpotCode from TDEV_DevSpot where C_DevStoreCode=@devStoreCode )
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d')
LEFT JOIN ( SELECT * FROM TMTN_RepairOrder WHERE C_Status!='0' AND  C_DevStoreCode =@devStoreCode
) B1 ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B1.D_CreateOn, '%Y-%m-%d')
LEFT JOIN ( select * from TISP_Record WHERE  C_Status!='0' AND  C_SpotCode in (select C_SpotCode from TDEV_DevSpot where C_DevStoreCode=@devStoreCode ) 
) B2 ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B2.D_CreateOn, '%Y-%m-%d')
 GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";

            // The query has no ORDER BY, so its text does not fix the order of the day rows.
            return Task.FromResult(DbContext.Database.GetList<DevOpsRepairISPDaysStatistics>(strSql, paras));
        }


        /// <summary>
        /// 获取运维,维修,巡店统计数据
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP7DaysStatistics(string DevStoreCode)
        {
         
            var paras = new MySqlParameter[1];
            paras[0] = new MySqlParameter("devStoreCode", DevStoreCode);
        
            // Same query as the 30-day version, except the date table runs from CURDATE minus 6 up
            // to minus 0: seven days including today.
            var strSql = @"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, 
count(DISTINCT if(B.C_Status='4',B.C_ID,NULL)) AS DevOpsNormal, count(DISTINCT if(B.C_Status='3',B.C_ID,NULL)) AS DevOpsAbnormal, count(DISTINCT B.C_ID) as DevOpsTotal, 
count(DISTINCT if(B1.C_Status='4',B1.C_ID,NULL)) AS RepairOrderNormal, count(DISTINCT if(B1.C_Status='3',B1.C_ID,NULL)) AS RepairOrderAbnormal, count(DISTINCT B1.C_ID) as RepairOrderTotal,
count(DISTINCT if(B2.C_Status='1',B2.C_ID,NULL)) AS ISPNormal, count(DISTINCT if(B2.C_Status='2',B2.C_ID,NULL)) AS ISPAbnormal, count(DISTINCT B2.C_ID) as ISPTotal 
from(
SELECT DATE_SUB(CURDATE(), INTERVAL 6 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 5 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 4 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 3 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 2 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 1 day) AS click_date UNION ALL
SELECT DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date
) A ";
            strSql = strSql + @"
LEFT JOIN ( SELECT * FROM TMTN_DevOps WHERE  C_Status!='0' AND  C_SpotCode in (select C_SpotCode from TDEV_DevSpot where C_DevStoreCode=@devStoreCode )
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d')
LEFT JOIN ( SELECT * FROM TMTN_RepairOrder WHERE   C_Status!='0' AND C_DevStoreCode =@devStoreCode
) B1 ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B1.D_CreateOn, '%Y-%m-%d')
LEFT JOIN ( select * from TISP_Record WHERE  C_Status!='0' AND  C_SpotCode in (select C_SpotCode from TDEV_DevSpot where C_DevStoreCode=@devStoreCode ) 
) B2 ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B2.D_CreateOn, '%Y-%m-%d')
 GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')";

            return Task.FromResult(DbContext.Database.GetList<DevOpsRepairISPDaysStatistics>(strSql, paras));
        }

        /// <summary>
        /// 维保运维统计数据
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public Task<IEnumerable<DaysStatusStatistics>> DevOpsDaysStatistics(string DevStoreCode, int days)
        {
       
            // Counts TMTN_DevOps rows per day for each status 1 to 7, over days+1 dates ending
            // today.
            var paras = new MySqlParameter[1];
            paras[0] = new MySqlParameter("devStoreCode", DevStoreCode);
        
            StringBuilder strSql = new StringBuilder();
            // With a single join, no DISTINCT is needed. On a day with no record, B.C_Status is
            // NULL, so each if() yields 0 and count(B.C_ID) is 0.
            strSql.Append(@"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, 
SUM(if(B.C_Status='1',1,0)) AS Status1, 
SUM(if(B.C_Status='2',1,0)) AS Status2, 
SUM(if(B.C_Status='3',1,0)) AS Status3, 
SUM(if(B.C_Status='4',1,0)) AS Status4, 
SUM(if(B.C_Status='5',1,0)) AS Status5, 
SUM(if(B.C_Status='6',1,0)) AS Status6, 
SUM(if(B.C_Status='7',1,0)) AS Status7, 
count(B.C_ID) as StatusTotal
from( ");

            // When days is 0 or negative, only today is generated.
            if (days > 0)
            {
                // For days = 3, i runs 3, 2, 1, 0 and produces four SELECTs, oldest first. Only
                // the last one has no UNION ALL. days is an int written into the text, not a bound
                // parameter.
                for (int i = days; i >= 0; i--)
                {
                    if (i == 0)
                    {
                        strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL {i} day) AS click_date ");
                    }
                    else
                    {
                        strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL {i} day) AS click_date  UNION ALL ");
                    }
                }
            }
            else
            {
                strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date ");
            }
            // Closes date table A and joins the store's non-zero-status DevOps rows onto it by
            // creation day.
            strSql.Append($@") A 
LEFT JOIN ( SELECT * FROM TMTN_DevOps WHERE C_Status!='0' AND C_SpotCode in (select C_SpotCode from TDEV_DevSpot where C_DevStoreCode=@devStoreCode )
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d')
 GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')");

            return Task.FromResult(DbContext.Database.GetList<DaysStatusStatistics>(strSql.ToString(), paras));
        }

        /// <summary>
        /// 维修工单统计数据
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public Task<IEnumerable<DaysStatusStatistics>> RepairOrderDaysStatistics(string DevStoreCode, int days)
        {
         
            // Same shape as DevOpsDaysStatistics, but over TMTN_RepairOrder filtered by its own
            // C_DevStoreCode instead of by spot codes.
            var paras = new MySqlParameter[1];
            paras[0] = new MySqlParameter("devStoreCode", DevStoreCode);
    
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, 
SUM(if(B.C_Status='1',1,0)) AS Status1, 
SUM(if(B.C_Status='2',1,0)) AS Status2, 
SUM(if(B.C_Status='3',1,0)) AS Status3, 
SUM(if(B.C_Status='4',1,0)) AS Status4, 
SUM(if(B.C_Status='5',1,0)) AS Status5, 
SUM(if(B.C_Status='6',1,0)) AS Status6, 
SUM(if(B.C_Status='7',1,0)) AS Status7, 
count(B.C_ID) as StatusTotal
from(  ");
            if (days > 0)
            {
                for (int i = days; i >= 0; i--)
                {
                    if (i == 0)
                    {
                        strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL {i} day) AS click_date ");
                    }
                    else
                    {
                        strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL {i} day) AS click_date  UNION ALL ");
                    }
                }
            }
            else
            {
                strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date ");
            }
            strSql.Append($@" ) A 
LEFT JOIN ( SELECT * FROM TMTN_RepairOrder WHERE  C_Status!='0' AND C_DevStoreCode =@devStoreCode
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d')
 GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')");

            return Task.FromResult(DbContext.Database.GetList<DaysStatusStatistics>(strSql.ToString(), paras));
        }

        /// <summary>
        /// 巡店统计数据
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public Task<IEnumerable<DaysStatusStatistics>> ISPDaysStatistics(string DevStoreCode, int days)
        {
 
            // Same shape as the DevOps series, but over TISP_Record, and it counts only statuses 1
            // to 3.
            var paras = new MySqlParameter[1];
            paras[0] = new MySqlParameter("devStoreCode", DevStoreCode);
   
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"SELECT date_format(click_date,'%Y%m%d') AS SpecificDay, 
SUM(if(B.C_Status='1',1,0)) AS Status1, 
SUM(if(B.C_Status='2',1,0)) AS Status2, 
SUM(if(B.C_Status='3',1,0)) AS Status3, 
count(B.C_ID) as StatusTotal
from( ");
            if (days > 0)
            {
                for (int i = days; i >= 0; i--)
                {
                    if (i == 0)
                    {
                        strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL {i} day) AS click_date ");
                    }
                    else
                    {
                        strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL {i} day) AS click_date  UNION ALL ");
                    }
                }
            }
            else
            {
                strSql.Append($" SELECT DATE_SUB(CURDATE(), INTERVAL 0 day) AS click_date ");
            }
            strSql.Append($@" ) A 
LEFT JOIN ( select * from TISP_Record WHERE  C_Status!='0' AND  C_SpotCode in (select C_SpotCode from TDEV_DevSpot where C_DevStoreCode=@devStoreCode ) 
) B ON  DATE_FORMAT(A.click_date, '%Y-%m-%d') = DATE_FORMAT(B.D_CreateOn, '%Y-%m-%d')
 GROUP BY DATE_FORMAT(A.click_date, '%Y-%m-%d')");

            return Task.FromResult(DbContext.Database.GetList<DaysStatusStatistics>(strSql.ToString(), paras));
        }

        /// <summary>
        /// 获取运维工单
        /// </summary>
        /// <param name="devCode">设备编码</param>
        /// <param name="months">月份</param>
        /// <returns></returns>
        public Task<RepairStatistics> GeDevOpsStatisticsMonthPieAsync(string devCode, int months)
        {
    
            // Both parameters are always bound; the conditions below decide whether @devCode and
            // @months appear in the SQL.
            var paras = new MySqlParameter[2];
            paras[0] = new MySqlParameter("devCode", devCode);
            paras[1] = new MySqlParameter("months", months);

            StringBuilder strSql = new StringBuilder();
            // The outer SELECT has no GROUP BY, so it always returns one row. SUM over zero rows
            // is NULL, and the CASE/ISNULL maps that to 0. Because store.C_Status is tested in
            // WHERE, rows with no matching spot or store fail the comparison with NULL and are
            // dropped.
            strSql.Append(@"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Approval,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Confirm ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS RepairOn ,
CASE WHEN ISNULL(SUM(if(C_Status='4',1,0))) THEN 0 ELSE SUM(if(C_Status='4',1,0)) END AS Complete,
CASE WHEN ISNULL(SUM(if(C_Status='5',1,0))) THEN 0 ELSE SUM(if(C_Status='5',1,0)) END AS Cancel,
CASE WHEN ISNULL(SUM(if(C_Status='6',1,0))) THEN 0 ELSE SUM(if(C_Status='6',1,0)) END AS RepairRework,  
CASE WHEN ISNULL(SUM(if(C_Status='7',1,0))) THEN 0 ELSE SUM(if(C_Status='7',1,0)) END AS RepairCompleted  
FROM (
SELECT ops.D_CreateOn as RecordTime,CAST(ops.C_Status as SIGNED) C_Status,ops.C_ID Id 
FROM TMTN_DevOps ops  -- 维保工单
LEFT JOIN TDEV_DevSpot spot on spot.C_SpotCode = ops.C_SpotCode -- 业主设备运维点表
LEFT JOIN TDEV_DevStore store on store .C_ID =spot.C_DevStoreCode -- 业主设备表
WHERE ops.C_Status!='0' and store.C_Status != '0'
");
            // A null or empty devCode adds no store filter, so all stores are counted.
            if (!string.IsNullOrEmpty(devCode))
            {
                strSql.Append(@" AND spot.C_DevStoreCode =@devCode ");
            }
            // With months = 3, only rows created in the three months before NOW() are kept. Zero
            // or negative means no time limit.
            if (months > 0)
            {
                strSql.Append(@" AND ops.D_CreateOn >= date_sub(NOW(),INTERVAL @months MONTH) ");
            }
            // Closes the derived table; MySQL requires the alias D.
            strSql.Append(")D");
            // Takes the single aggregate row as RepairStatistics.
            return Task.FromResult(DbContext.Database.SqlQuery<RepairStatistics>(strSql.ToString(), paras)?.FirstOrDefault());
        }

        /// <summary>
        /// 获取维修工单
        /// </summary>
        /// <param name="devCode">设备编码</param>
        /// <param name="months">月份</param>
        /// <returns></returns>
        public Task<RepairStatistics> GeRepairOrderStatisticsMonthPieAsync(string devCode, int months)
        {
   
            // Same pattern as the DevOps pie, but over TMTN_RepairOrder. Here C_Status is compared
            // as stored, without the SIGNED cast.
            var paras = new MySqlParameter[2];
            paras[0] = new MySqlParameter("devCode", devCode);
            paras[1] = new MySqlParameter("months", months);

            StringBuilder strSql = new StringBuilder();
            // Repair orders link directly to TDEV_DevStore through C_DevStoreCode. As above, the
            // store status test in WHERE drops orders with no matching store.
            strSql.Append(@"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Approval,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Confirm ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS RepairOn ,
CASE WHEN ISNULL(SUM(if(C_Status='4',1,0))) THEN 0 ELSE SUM(if(C_Status='4',1,0)) END AS Complete,
CASE WHEN ISNULL(SUM(if(C_Status='5',1,0))) THEN 0 ELSE SUM(if(C_Status='5',1,0)) END AS Cancel,
CASE WHEN ISNULL(SUM(if(C_Status='6',1,0))) THEN 0 ELSE SUM(if(C_Status='6',1,0)) END AS RepairRework,  
CASE WHEN ISNULL(SUM(if(C_Status='7',1,0))) THEN 0 ELSE SUM(if(C_Status='7',1,0)) END AS RepairCompleted  
FROM (
SELECT A.* FROM TMTN_RepairOrder A  -- 维修工单
LEFT JOIN TDEV_DevStore store on store .C_ID =A.C_DevStoreCode -- 业主设备表
WHERE A.C_Status!='0' and store.C_Status != '0'
");
            // A null or empty devCode counts every store.
            if (!string.IsNullOrEmpty(devCode))
            {
                strSql.Append(@" AND A.C_DevStoreCode =@devCode ");
            }
            // A positive months value limits rows to those created within that many months before
            // NOW().
            if (months > 0)
            {
                strSql.Append(@" AND A.D_CreateOn >= date_sub(NOW(),INTERVAL @months MONTH) ");
            }
            strSql.Append(")D");
            // The aggregate without GROUP BY yields one row, which FirstOrDefault returns.
            return Task.FromResult(DbContext.Database.SqlQuery<RepairStatistics>(strSql.ToString(), paras)?.FirstOrDefault());
        }
    }
}
