/*
 * Lists alarm handling records together with their alarm order name and creator name. One of three
 * keys from the search model selects the records. The query runs synchronously, orders records
 * oldest first and returns its result wrapped in a completed task.
 */
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Repository.MTN.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 报警处理记录仓储实现
    /// </summary>
    public class TmtnAlarmOrderRecordRepository : RepositoryBase<TMTN_AlarmHandleRecord, string>, ITmtnAlarmOrderRecordRepository
    {
        public TmtnAlarmOrderRecordRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 取得分页列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<AlarmOrderRecordViewModel>> GetAlarmOrderRecordList(AlarmOrderSearchModel searchModel)
        {

            // All three parameters are passed every time, but each query text uses only one of
            // them.
            MySqlParameter[] parmList = {
                new MySqlParameter { ParameterName = "id", Value = searchModel.C_ID },
                new MySqlParameter { ParameterName = "PushMsgResultCode", Value = searchModel.C_PushMsgResultCode },
                new MySqlParameter { ParameterName = "messageCode", Value = searchModel.C_MessageCode }
            };
            // By default the query returns the records of the alarm order whose ID is
            // searchModel.C_ID.
            var sql = @"select a.*,o.C_Name as C_AlarmOrderName,u.C_Name as C_CreateName
from TMTN_AlarmHandleRecord a 
LEFT JOIN TMTN_AlarmOrder o on (a.C_AlarmOrderCode=o.C_ID)
LEFT JOIN TSYS_User u on (a.C_CreateBy=u.C_UserID)  where C_AlarmOrderCode=@id order by a.D_CreateOn asc";
            // A non-empty push-message result code replaces the query, so it filters on the joined
            // order's code instead of the order ID.
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgResultCode))
            {
                sql = @"select a.*,o.C_Name as C_AlarmOrderName,u.C_Name as C_CreateName
from TMTN_AlarmHandleRecord a 
LEFT JOIN TMTN_AlarmOrder o on (a.C_AlarmOrderCode=o.C_ID)
LEFT JOIN TSYS_User u on (a.C_CreateBy=u.C_UserID)
where o.C_PushMsgResultCode=@PushMsgResultCode order by a.D_CreateOn asc";
            }
            // This check runs last, so a non-empty message code overrides both earlier queries.
            // For example, when both codes are set, only C_MessageCode filters.
            if (!string.IsNullOrEmpty(searchModel.C_MessageCode))
            {
                sql = @"select a.*,o.C_Name as C_AlarmOrderName,u.C_Name as C_CreateName
from TMTN_AlarmHandleRecord a 
LEFT JOIN TMTN_AlarmOrder o on (a.C_AlarmOrderCode=o.C_ID)
LEFT JOIN TSYS_User u on (a.C_CreateBy=u.C_UserID)
where o.C_MessageCode=@messageCode order by a.D_CreateOn asc";
            }
            // No count and no paging happen here, so the whole matching list is returned.
            var result = DbContext.Database.GetList<AlarmOrderRecordViewModel>(sql, parmList);
            return Task.FromResult(result);
        }
    }
}
