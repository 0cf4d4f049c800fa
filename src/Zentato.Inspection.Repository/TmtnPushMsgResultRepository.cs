/*
 * Reads and updates push-message results in TMTN_PushMsgResult with raw MySQL statements run on
 * the injected InspectionDbContext. UpdateStatus changes one recipient's status for a message.
 * GetConditionAsync assembles a filtered, newest-first list joined with store, message-type and
 * message data. GetPushMsgResultContentAsync replays device on/off alarm records in time order to
 * total running and idle periods. Each method builds its SQL and named parameters, runs them, and
 * returns the outcome in an already completed Task.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Newtonsoft.Json;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 推送消息结果表仓储接口实现
    /// </summary> 
    public class TmtnPushMsgResultRepository : RepositoryBase<TMTN_PushMsgResult, string>, ITmtnPushMsgResultRepository
    {
        public TmtnPushMsgResultRepository(InspectionDbContext DbContext)
             : base(DbContext)
        {
        }
        /// <summary>
        /// 根据消息编码和接收用户更新状态
        /// </summary>
        /// <param name="msgCode">消息编码</param>
        /// <param name="Status">状态</param>
        /// <param name="userId">接收用户</param>
        /// <returns>TRUE or FALSE</returns>
        public Task<bool> UpdateStatus(string msgCode, string Status,string userId)
        {
            #region sql脚本参数
            MySqlParameter[] mySqlParameter = new MySqlParameter[] 
            {
                new MySqlParameter("msgCode", msgCode)
                ,
                new MySqlParameter("status", Status)
                ,
                new MySqlParameter("userId", userId)
            };
            #endregion
            #region sql脚本
            string sql = @" UPDATE  TMTN_PushMsgResult  SET C_Status = @status  WHERE (C_MessageCode =@msgCode) AND (C_PushMsgToCode=@userId); ";
            #endregion
            int count = DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            // Only rows matching both the message code and the recipient change; the result is
            // true when the returned count is above zero, so an unknown pair gives false.
            bool result = count > 0;
            return Task.FromResult(result);
        }
        /// <summary>
        /// 根据条件查询推送消息结果列表
        /// </summary>
        /// <param name="searchModel">搜索实体</param>
        /// <returns>推送消息结果集合</returns>
        public Task<IEnumerable<TMTN_PushMsgResultModel>> GetConditionAsync(TmtnPushMsgResultSearchModel searchModel)
        {

            #region sql脚本参数
            // Every possible parameter is created up front even when its filter is not added. The
            // content value is always wrapped in % wildcards, so "door" becomes "%door%" for a
            // contains match, and the dates are sent as yyyy-MM-dd text.
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                 new MySqlParameter("PushMsgToCode", searchModel.C_PushMsgToCode)
               ,new MySqlParameter("MsgTypeCode", searchModel.C_MsgTypeCode)
               ,new MySqlParameter("status", searchModel.C_Status)
               ,new MySqlParameter("generationType", searchModel.I_GenerationType)
               ,new MySqlParameter("name", "%" + searchModel.C_Content + "%")
               ,new MySqlParameter("DevStoreCode", searchModel.C_DevStoreCode)
               ,new MySqlParameter("StoreCode", searchModel.C_StoreCode)
               ,new MySqlParameter("Id ", searchModel.C_ID?.ToString())
               ,new MySqlParameter("start ",searchModel.D_Start?.ToString("yyyy-MM-dd"))
               ,new MySqlParameter("end ", searchModel.D_End?.ToString("yyyy-MM-dd"))
            };
            List<MySqlParameter> paramList = new List<MySqlParameter>(mySqlParameter);
            #endregion
            #region sql脚本
            var sqlStr = new StringBuilder();
            // The left joins add store code, type name, generation type and message status, and
            // IsVideo counts alarm shadow records pointing at the result, so unmatched rows still
            // appear with nulls and IsVideo 0. Wrapping it as tab lets the filters use those
            // columns by plain name, and 1=1 lets every filter start with AND.
            sqlStr.Append(@"select  * from (
                select p.*,d.C_StoreCode,b.C_Name as C_MsgTypeName ,m.I_GenerationType,m.I_MsgStatus,
                (select COUNT(1) from TMTN_AlarmShadowRecord where C_PushMsgResultCode=p.C_ID) as IsVideo
                from  TMTN_PushMsgResult p 
                LEFT JOIN TDEV_DevStore d on (p.C_DevStoreCode=d.C_ID) 
                LEFT JOIN TBDM_CodeDetail b on (b.C_Code=p.C_MsgTypeCode)
                LEFT JOIN TSYS_Message m on (p.C_MessageCode=m.C_ID)
            )tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgToCode))
            {
                sqlStr.Append(" AND C_PushMsgToCode=@PushMsgToCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sqlStr.Append(" and C_Status=@status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_MsgTypeCode))
            {
                // A single type matches either the column or the fragment "C_MsgTypeCode":"<code>"
                // inside the JSON content.
                sqlStr.Append(" and (C_MsgTypeCode=@MsgTypeCode or C_Content like CONCAT('%\"C_MsgTypeCode\":\"', @MsgTypeCode, '\"%')) ");
            }
            if (searchModel.MsgTypeList!=null&& searchModel.MsgTypeList.Count>0)
            {
                StringBuilder sbr = new StringBuilder();
                List<string> inNames = new List<string>();
                int index = 0;
                foreach (var item in searchModel.MsgTypeList)
                {
                    // Each item gets its own numbered parameter used twice, once in an OR-chained
                    // content LIKE and once in the closing IN list. For ["A","B"] this gives and (
                    // C_Content like …@msgType0… or C_Content like …@msgType1… or C_MsgTypeCode in
                    // (@msgType0,@msgType1) ).
                    string paramName = "msgType" + index++;
                    paramList.Add(new MySqlParameter(paramName, item));
                    inNames.Add("@" + paramName);
                    sbr.Append(" C_Content like CONCAT('%\"C_MsgTypeCode\":\"', @" + paramName + ", '\"%') or ");
                }
                sqlStr.Append(" and ("+ sbr.ToString() + "  C_MsgTypeCode in ("+string.Join(",", inNames)+ ") ) ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sqlStr.Append(" and C_ID = @Id ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Content))
            {
                sqlStr.Append(" and C_Content like @name ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sqlStr.Append(" and C_DevStoreCode=@DevStoreCode");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sqlStr.Append(" and C_StoreCode=@StoreCode");
            }
            if (searchModel.I_GenerationType.HasValue)
            {
                sqlStr.Append(" and I_GenerationType=@generationType ");
            }
            if (searchModel.MsgStatus!=null&&searchModel.MsgStatus.Count>0)
            {
                // The status values are joined with commas and written straight into the SQL text,
                // not bound as parameters, so [1,2] yields I_MsgStatus in (1,2).
                var tip = string.Join(",", searchModel.MsgStatus);
                sqlStr.Append(" and I_MsgStatus in (" + tip + ") ");
            }
            // Applies only when both bounds are set, and compares day strings inclusively, so any
            // time on the end day matches; one bound alone adds no date filter.
            if (searchModel.D_Start.HasValue && searchModel.D_End.HasValue)
            {
                sqlStr.Append("  and date_format(D_CreateOn,'%Y-%m-%d') BETWEEN @start AND @end ");
            }
            sqlStr.Append(" order by D_CreateOn desc ");
            #endregion

            var list = DbContext.Database.GetList<TMTN_PushMsgResultModel>(sqlStr.ToString(), paramList.ToArray());
            return Task.FromResult(list);
        }
        /// <summary>
        /// 根据条件查询当前设备最后一次报警时间距离
        /// </summary>
        /// <param name="searchModel">搜索实体</param>
        /// <returns>设备开启关闭时长统计</returns>
        public Task<DevAlarmCount> GetPushMsgResultContentAsync(TmtnPushMsgResultSearchModel searchModel)
        {
            #region sql脚本参数
            // Here D_Start is bound as the DateTime itself and compared with a strict
            // greater-than.
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                 new MySqlParameter("MsgTypeCode", searchModel.C_MsgTypeCode)
               ,new MySqlParameter("name", "%" + searchModel.C_Content + "%")
               ,new MySqlParameter("DevStoreCode", searchModel.C_DevStoreCode)
               ,new MySqlParameter("start ",searchModel.D_Start)
            };
            #endregion
            #region sql脚本
            var sqlStr = new StringBuilder();
            // Only rows holding the literal MSG_TYPE_011 on/off alarm fragment are read. Ascending
            // time order is required because the loop below pairs each off event with the on event
            // before it.
            sqlStr.Append(@"select C_Content,D_CreateOn from TMTN_PushMsgResult  where C_Content like '%""C_MsgTypeCode"":""MSG_TYPE_011"",""Subject"":""设备开启关闭报警""%' ");
            if (!string.IsNullOrEmpty(searchModel.C_Content))
            {
                sqlStr.Append(" and C_Content like @name ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sqlStr.Append(" and C_DevStoreCode=@DevStoreCode");
            }
            if (searchModel.D_Start!=null)
            {
                sqlStr.Append("  and D_CreateOn> @start  ");
            }
            sqlStr.Append(" order by D_CreateOn asc ");
            #endregion

            var list = DbContext.Database.GetList<TMTN_PushMsgResultModel>(sqlStr.ToString(), mySqlParameter);
            // dtCto is an on time awaiting its off and dtCtoff an off time awaiting the next on.
            // The plain fields keep the last on-period, T the on-period total, L the last
            // off-to-on gap, and LT the gap total.
            DateTime? dtCto = null;
            DateTime? dtCtoff = null;
            int day = 0;
            int hour = 0;
            int minute = 0;
            int dayT = 0;
            int hourT = 0;
            int minuteT = 0;
            int dayL = 0;
            int hourL = 0;
            int minuteL = 0;
            int dayLT = 0;
            int hourLT = 0;
            int minuteLT = 0;
            string firstOn = null;
            string lastOff = null;

            foreach (var item in list)
            {
                if (item!=null)
                {
                    // Content that fails to deserialize or a CreateOn that Convert.ToDateTime
                    // rejects ends that item silently, and the loop moves on.
                    try
                    {
                        var jItem = JsonConvert.DeserializeObject<TpushMsgModel>(item.C_Content);
                        // On an on event, a pending off that is strictly earlier adds its gap to
                        // the gap totals. Clearing dtCtoff makes each gap count once, and only the
                        // first on time is kept as firstOn.
                        if (jItem.Msg == "开启")
                        {
                            dtCto = string.IsNullOrEmpty(jItem.CreateOn) ? (DateTime?)null : Convert.ToDateTime(jItem.CreateOn);
                            if (dtCtoff != null && dtCto != null)
                            {
                                var t = DateTime.Compare(dtCto.Value, dtCtoff.Value);
                                if (t > 0)
                                {
                                    var dt = dtCto.Value.Subtract(dtCtoff.Value);
                                    dayL = dt.Days;
                                    hourL = dt.Hours;
                                    minuteL = dt.Minutes;
                                    minuteLT = minuteLT + minuteL;
                                    // Two minute values under 60 sum below 120, so one 60-minute
                                    // carry is enough; hours stay below 48, so one 24-hour carry
                                    // suffices.
                                    if (minuteLT >= 60)
                                    {
                                        hourLT += 1;
                                        minuteLT = minuteLT - 60;
                                    }
                                    hourLT = hourLT + hourL;
                                    if (hourLT >= 24)
                                    {
                                        dayLT += 1;
                                        hourLT = hourLT - 24;
                                    }
                                    dayLT += dayL;
                                }
                            }
                            //开启
                            dtCtoff = null;
                            if (firstOn == null)
                            {
                                firstOn = jItem.CreateOn;
                            }
                            continue;
                        }
                        // An off counts only while an on is pending; otherwise it is skipped and
                        // lastOff is not set. A second on before any off replaces dtCto, dropping
                        // the unclosed period.
                        if (jItem.Msg == "关闭" && dtCto != null)
                        {
                            lastOff = jItem.CreateOn;
                            dtCtoff = string.IsNullOrEmpty(jItem.CreateOn) ? (DateTime?)null : Convert.ToDateTime(jItem.CreateOn);
                            var dt = dtCtoff.Value.Subtract(dtCto.Value);
                            dtCto = null;
                            day = dt.Days;
                            hour = dt.Hours;
                            minute = dt.Minutes;
                            // Example: on-periods of 1 h 50 min then 1 h 20 min take minuteT from
                            // 50 to 70, which carries to hourT 2 and minuteT 10; adding the hour
                            // gives TotalTime 0.3.10.
                            minuteT = minuteT + minute;
                            if (minuteT >= 60)
                            {
                                hourT += 1;
                                minuteT = minuteT - 60;
                            }
                            hourT = hourT + hour;
                            if (hourT >= 24)
                            {
                                dayT += 1;
                                hourT = hourT - 24;
                            }
                            dayT += day;
                        }
                    }
                    catch (Exception ex)
                    { }
                }
            }
            DevAlarmCount alarm = new DevAlarmCount();
            alarm.FiratOnDate = firstOn;
            alarm.LastOffDate = lastOff;
            // Durations are day.hour.minute text; the now fields hold only the last closed period
            // or gap and stay 0.0.0 when none was closed.
            alarm.nowTime = day + "." + hour + "." + minute;
            alarm.TotalTime = dayT + "." + hourT + "." + minuteT;
            alarm.nowSpotTime = dayL + "." + hourL + "." + minuteL;
            alarm.TotalSpotTime = dayLT + "." + hourLT + "." + minuteLT;
            return Task.FromResult(alarm);
        }

    }
}
