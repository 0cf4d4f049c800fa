/*
 * Queries alarm orders for listing and counts them by status for dashboards. GetAlarmOrderList
 * joins each order to its message, its device and store, and the users who examined and created
 * it. It applies whichever filters the search model holds, records the total match count and can
 * return a single page. The two GetAlarmOrderStatisticsAsync overloads each return one row of
 * per-status counts. One covers a store over the last six months; the other covers an optional
 * device over an optional number of months. All methods run synchronously and wrap their result in
 * a completed task.
 */
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Repository.MTN.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 报警工单仓储实现
    /// </summary>
    public class TmtnAlarmOrderRepository : RepositoryBase<TMTN_AlarmOrder, string>, ITmtnAlarmOrderRepository
    {
        public TmtnAlarmOrderRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 取得分页列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<AlarmOrderViewModel>> GetAlarmOrderList(AlarmOrderSearchModel searchModel)
        {

            // Dates are sent as yyyy-MM-dd strings, or null when absent, so they match the
            // day-formatted D_CreateOn comparisons below.
            MySqlParameter[] parmList = {
                new MySqlParameter { ParameterName = "Status", Value = searchModel.C_Status },
                new MySqlParameter { ParameterName = "id", Value = searchModel.C_ID },
                new MySqlParameter { ParameterName = "messageCode", Value = searchModel.C_MessageCode },
                new MySqlParameter { ParameterName = "storeCode", Value = searchModel.C_StoreCode },
                new MySqlParameter { ParameterName = "devCode", Value = searchModel.C_DevCode },
                 new MySqlParameter { ParameterName = "name", Value="%"+searchModel.C_Name+"%" },
                new MySqlParameter { ParameterName = "beginTme", Value =searchModel.BeginTime==null?null:searchModel.BeginTime.Value.ToString("yyyy-MM-dd")},
                new MySqlParameter { ParameterName = "endTime ", Value = searchModel.EndTime==null? null:searchModel.EndTime.Value.ToString("yyyy-MM-dd")}
            };
            StringBuilder sb = new StringBuilder();
            // The derived table exposes joined columns such as C_StoreCode and C_DevStoreCode
            // under plain names, so the filters can refer to them without aliases.
            sb.Append(@" select * from (
select a.*,m.C_Content,m.C_DevStoreCode,m.C_MsgTypeCode,d.C_Name as C_DevName,d.C_StoreCode,u.C_Name as C_ExamineName,c.C_Name as C_CreateName
from TMTN_AlarmOrder a
LEFT JOIN TMTN_PushMsgResult p on (a.C_PushMsgResultCode=p.C_ID)
LEFT JOIN TSYS_Message m on (a.C_MessageCode=m.C_ID)
LEFT JOIN TDEV_DevStore d on (m.C_DevStoreCode=d.C_ID)
LEFT JOIN TSYS_User u on (a.C_ExamineBy=u.C_UserID)
LEFT JOIN TSYS_User c on (a.C_CreateBy=c.C_UserID)
) tab
");
            // The status clause always opens the where, so every later filter can begin with and.
            // An empty status excludes orders whose status is '0'.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                // A comma list becomes an IN over generated parameters. For example, "1,3" yields
                // @status0='1' and @status1='3' with the clause C_Status in (@status0,@status1).
                if (searchModel.C_Status.Contains(","))
                {
                    var statusList = searchModel.C_Status.Split(',');
                    var statusNames = new List<string>();
                    // The generated parameters are added to a copy of the existing array, and the
                    // copy then replaces parmList so every name reaches the query.
                    var parmValues = new List<MySqlParameter>(parmList);
                    for (int i = 0; i < statusList.Length; i++)
                    {
                        statusNames.Add("@status" + i);
                        parmValues.Add(new MySqlParameter { ParameterName = "status" + i, Value = statusList[i] });
                    }
                    parmList = parmValues.ToArray();
                    sb.Append($" where C_Status in ({string.Join(",", statusNames)})  ");
                }
                else
                {
                    sb.Append(" where C_Status=@Status  ");
                }
            }
            else
            {
                sb.Append(" where C_Status!='0' ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sb.Append(" and C_StoreCode=@storeCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                sb.Append(" and C_DevStoreCode=@devCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sb.Append(" and C_ID=@id ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_MessageCode))
            {
                sb.Append(" and C_MessageCode=@messageCode ");
            }

            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sb.Append(" and C_Name like @name ");
            }
            // DateTime.MinValue counts as no bound, the same as null.
            if (searchModel.BeginTime != null && searchModel.BeginTime != DateTime.MinValue)
            {
                sb.Append(" and DATE_FORMAT(D_CreateOn, '%Y-%m-%d')>=@beginTme  ");
            }
            // Both bounds compare day-only strings, so the whole end day is included.
            if (searchModel.EndTime != null && searchModel.EndTime != DateTime.MinValue)
            {
                sb.Append(" and DATE_FORMAT(D_CreateOn, '%Y-%m-%d')<=@endTime  ");
            }
            sb.Append(" order by D_CreateOn desc ");
            var result = DbContext.Database.GetList<AlarmOrderViewModel>(sb.ToString(), parmList);
            // TotalCount is the match count before paging. A first element of null is treated as
            // no rows, and an empty list is then returned in its place.
            searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;
            if (searchModel.TotalCount == 0)
            {
                result = new List<AlarmOrderViewModel>();

            }
            // PageIndex is one-based: PageIndex 2 with PageSize 10 skips 10 rows and takes the
            // next 10.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }

        /// <summary>
        /// 档口运维看板维修数量统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parmList = {  
                new MySqlParameter { ParameterName = "storeCode", Value = storeCode }
            };
            // Each column counts the orders with one status code, '1' to '7'. SUM over no rows is
            // NULL, so the CASE turns it into 0. Only orders of the given store created within six
            // months of NOW() are counted, and only where the device status is not '0'.
            var sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Approval,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Confirm ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS RepairOn ,
CASE WHEN ISNULL(SUM(if(C_Status='4',1,0))) THEN 0 ELSE SUM(if(C_Status='4',1,0)) END AS Complete,
CASE WHEN ISNULL(SUM(if(C_Status='5',1,0))) THEN 0 ELSE SUM(if(C_Status='5',1,0)) END AS Cancel,
CASE WHEN ISNULL(SUM(if(C_Status='6',1,0))) THEN 0 ELSE SUM(if(C_Status='6',1,0)) END AS RepairRework,  
CASE WHEN ISNULL(SUM(if(C_Status='7',1,0))) THEN 0 ELSE SUM(if(C_Status='7',1,0)) END AS RepairCompleted  
FROM (
SELECT A.D_CreateOn,A.C_Status FROM TMTN_AlarmOrder A 
LEFT JOIN TMTN_PushMsgResult p on (A.C_PushMsgResultCode=p.C_ID)
LEFT JOIN TSYS_Message m on (A.C_MessageCode=m.C_ID)
LEFT JOIN TDEV_DevStore d on (m.C_DevStoreCode=d.C_ID)
WHERE d.C_Status != '0' 
AND d.C_StoreCode =@storeCode 
AND A.D_CreateOn >= date_sub(NOW(),INTERVAL 6 MONTH)
)D
";

            // FirstOrDefault takes the single aggregate row.
            var result = DbContext.Database.SqlQuery<RepairStatistics>(sql, parmList).FirstOrDefault();
            return Task.FromResult(result);
        }



        /// <summary>
        /// 设备报修统计
        /// </summary>
        /// <param name="devCode"></param>
        /// <param name="months">月份</param>
        /// <returns></returns>
        public Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string devCode, int months)
        {
            MySqlParameter[] parmList = {  
                new MySqlParameter { ParameterName = "devCode", Value = devCode },
                new MySqlParameter { ParameterName = "months", Value = months }
            };
            StringBuilder sb = new StringBuilder();
            // Gives the same seven status counts as the store overload, but it excludes orders
            // with status '0' and is scoped only by the optional clauses below.
            sb.Append(@"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Approval,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Confirm ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS RepairOn ,
CASE WHEN ISNULL(SUM(if(C_Status='4',1,0))) THEN 0 ELSE SUM(if(C_Status='4',1,0)) END AS Complete,
CASE WHEN ISNULL(SUM(if(C_Status='5',1,0))) THEN 0 ELSE SUM(if(C_Status='5',1,0)) END AS Cancel,
CASE WHEN ISNULL(SUM(if(C_Status='6',1,0))) THEN 0 ELSE SUM(if(C_Status='6',1,0)) END AS RepairRework,  
CASE WHEN ISNULL(SUM(if(C_Status='7',1,0))) THEN 0 ELSE SUM(if(C_Status='7',1,0)) END AS RepairCompleted  
FROM (
SELECT A.D_CreateOn,A.C_Status FROM TMTN_AlarmOrder A 
LEFT JOIN TSYS_Message m on (A.C_MessageCode=m.C_ID)
LEFT JOIN TDEV_DevStore d on (m.C_DevStoreCode=d.C_ID)
WHERE A.C_Status != '0' 
");
            // An empty devCode counts orders on all devices.
            if (!string.IsNullOrEmpty(devCode))
            {
                sb.Append(@" AND m.C_DevStoreCode =@devCode ");
            }
            // Zero or negative months removes the time window. For example, months 3 counts orders
            // created in the last three months.
            if (months > 0)
            {
                sb.Append(@" AND A.D_CreateOn >= date_sub(NOW(),INTERVAL @months MONTH) ");
            }
            // Closes the derived table after all optional conditions have been added.
            sb.Append(")D");
            var result = DbContext.Database.SqlQuery<RepairStatistics>(sb.ToString(), parmList).FirstOrDefault();
            return Task.FromResult(result);
        }
    }
}
