/*
 * Reads and updates TSYS_Message rows with hand-built MySQL text run through the context's
 * Database helpers, doing all work synchronously and returning already-completed tasks.
 * UpdateMsgStatus sets one message's status by id. GetList wraps a join of messages, device
 * stores, code details and per-message file-type counts in a derived table. It then appends a
 * clause only for each search field that is set, writes the full row count back into the search
 * model and optionally pages in memory. GetMsgDevRunTimeAsync walks one message type in time
 * order, pairing on and off events from the JSON content to total running time and the gaps
 * between runs.
 */
using MySqlConnector;
using Newtonsoft.Json;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 消息资源库
    /// </summary>
    public class TsysMessageRepository : RepositoryBase<TSYS_Message, string>, ITsysMessageRepository
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext"></param>
        public TsysMessageRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
        /// <summary>
        /// 根据id更改消息状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="msgStatus"></param>
        /// <returns></returns>
        public Task<bool> UpdateMsgStatus(string id, int? msgStatus)
        {
            // The parameter names here must match the @code and @msgStatus placeholders in the
            // statement below.
            var pars = new MySqlParameter[]
            {
                new MySqlParameter("code",id),
                new MySqlParameter("msgStatus",msgStatus)
            };
            var sql = @" UPDATE  TSYS_Message  SET I_MsgStatus = @msgStatus  WHERE (C_ID =@code); ";
            var result = DbContext.Database.ExecuteSqlNoQuery(sql, pars) > 0;
            // The result is true only when the update call returns a count above zero, so an
            // unknown id yields false.
            return Task.FromResult(result);
        }
        /// <summary>
        /// 获取消息列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TsysMessageViewModel>> GetList(TsysMessageSearchModel searchModel)
        {
            // Every base parameter is built up front, whether or not its filter is used; the
            // clauses below reference only the ones whose search field is set. The content value
            // is wrapped in % so the LIKE filter matches anywhere in the text.
            var pars = new List<MySqlParameter>
            {
                 new MySqlParameter("Status",searchModel.C_Status),
                 new MySqlParameter("id",searchModel.C_ID),//主键ID 单据后审批使用
                 new MySqlParameter("generationType",searchModel.I_GenerationType),
                 new MySqlParameter("msgTypeCode",searchModel.C_MsgTypeCode),
                 new MySqlParameter("pushMsgToCode",searchModel.C_PushMsgToCode),//推送人编号
                 new MySqlParameter("storeCode",searchModel.C_StoreCode),
                 new MySqlParameter("devCode",searchModel.C_DevCode),
                 new MySqlParameter("content","%"+ searchModel.C_Content+"%"),
                 new MySqlParameter("beginTme", searchModel.BeginTime==null?null: searchModel.BeginTime?.ToString("yyyy-MM-dd")),
                 new MySqlParameter("endTime ", searchModel.EndTime==null?null: searchModel.EndTime?.ToString("yyyy-MM-dd")),
            };

            // Collects conditions on TMTN_PushMsgResult rows; if it stays empty, the push-result
            // subquery is not added at all.
            var stbWherePushMsg = new StringBuilder();

            if (!string.IsNullOrEmpty(searchModel.C_PushMsgToCode))
            {
                stbWherePushMsg.Append("  and C_PushMsgToCode=@pushMsgToCode ");
            }

            var sql = new StringBuilder();
            // The join sits inside a derived table aliased tab so the filters below can name
            // joined columns such as C_StoreCode and C_MsgTypeName directly. IsVideo is the count
            // of FILE_TYP_004 files for the message, or 0 when it has no file rows.
            sql.Append(@"
 select * from (
 select m.*,d.C_StoreCode,d.C_Name as C_DevName,d.C_Url,d.C_StaticUrl,c.C_Name as C_MsgTypeName,ifnull(f.cut4,0) as IsVideo 
 from TSYS_Message m
 LEFT JOIN TDEV_DevStore d on (m.C_DevStoreCode=d.C_ID)
 LEFT JOIN TBDM_CodeDetail c on (m.C_MsgTypeCode=c.C_Code)
LEFT JOIN ( select C_MessageCode,count(CASE WHEN C_Type='FILE_TYP_001' THEN 1 END) as cut1,
count(CASE WHEN C_Type='FILE_TYP_002' THEN 1 END) as cut2,count(CASE WHEN C_Type='FILE_TYP_003' THEN 1 END) as cut3,
count(CASE WHEN C_Type='FILE_TYP_004' THEN 1 END) as cut4,count(CASE WHEN C_Type='FILE_TYP_005' THEN 1 END) as cut5,
count(CASE WHEN C_Type='FILE_TYP_006' THEN 1 END) as cut6
from TSYS_MessageFile group by C_MessageCode) f on (m.C_ID=f.C_MessageCode)
) tab ");

            //根据单据状态查询单据
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                // One of these two WHERE clauses is always appended, which is why every later
                // filter can safely begin with "and". Without a status filter, rows with status
                // '0' are excluded.
                sql.Append(" where C_Status=@Status  ");
            }
            else
            {
                sql.Append(" where C_Status!='0' ");
            }
            //ID查询
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sql.Append(" and C_ID=@id ");
            }
            //生成方式
            if (searchModel.I_GenerationType.HasValue)
            {
                sql.Append(" and I_GenerationType=@generationType  ");
            }
            //查询是否消息已办或未办
            if (searchModel.MsgStatus != null && searchModel.MsgStatus.Count > 0)
            {
                // These values are joined straight into the SQL text as a comma-separated list
                // rather than being bound as parameters.
                var ids = string.Join(", ", searchModel.MsgStatus);
                sql.Append($" and I_MsgStatus in ({ids})");
            }
            //消息类型
            if (!string.IsNullOrEmpty(searchModel.C_MsgTypeCode))
            {
                sql.Append(" and C_MsgTypeCode=@msgTypeCode ");
            }
            //消息类型列表
            if (searchModel.MsgTypeList != null && searchModel.MsgTypeList.Count > 0)
            {
                // Each list item gets its own numbered parameter; for example, two items produce
                // "in (@msgType0,@msgType1)".
                var typeParams = searchModel.MsgTypeList.Select((item, index) => new MySqlParameter("msgType" + index, item)).ToList();
                pars.AddRange(typeParams);
                sql.Append($" and  C_MsgTypeCode in ({string.Join(",", typeParams.Select(p => "@" + p.ParameterName))})  ");
            }
            //门店
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql.Append(" and C_StoreCode=@storeCode ");
            }
            //设备
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                sql.Append(" and C_DevStoreCode=@devCode ");
            }
            //内容模糊查询
            if (!string.IsNullOrEmpty(searchModel.C_Content))
            {
                sql.Append(" and C_Content like @content ");
            }
            //是否查询时间区间
            if (searchModel.BeginTime != null && searchModel.BeginTime != DateTime.MinValue)
            {
                // Both the column and the parameter are yyyy-MM-dd strings, so the bounds compare
                // by day, ignore time of day and include both end days.
                sql.Append(" and DATE_FORMAT(D_MsgCreateOn, '%Y-%m-%d')>=@beginTme  ");
            }
            if (searchModel.EndTime != null && searchModel.EndTime != DateTime.MinValue)
            {
                sql.Append(" and DATE_FORMAT(D_MsgCreateOn, '%Y-%m-%d')<=@endTime  ");
            }
            //推送人条件
            if (stbWherePushMsg.Length > 0)
            {
                // This keeps only messages that have a TMTN_PushMsgResult row with status '1'
                // matching the recipient condition, and the group by lists each message code once.
                sql.Append($" and C_ID in (select C_MessageCode from TMTN_PushMsgResult  where C_Status='1'  {stbWherePushMsg.ToString()} group by C_MessageCode) ");
            }

            // Newest messages come first, so the in-memory page 1 below holds the most recent
            // rows.
            sql.Append(" order by D_MsgCreateOn desc ");

            var list = DbContext.Database.GetList<TsysMessageViewModel>(sql.ToString(), pars.ToArray());
            // TotalCount is the size of the whole filtered result before paging; for example, 45
            // rows gives 45, even when only one page is returned.
            searchModel.TotalCount = list.FirstOrDefault()==null?0: list.ToList().Count;
            if (searchModel.TotalCount == 0)
            {
                list = new List<TsysMessageViewModel>();
            }
            // PageIndex is 1-based. For example, PageIndex 3 with PageSize 20 skips 40 rows and
            // takes the next 20. Paging happens in memory on the fully loaded list.
            return Task.FromResult(searchModel.IsPagination ? list.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : list);
        }
        /// <summary>
        /// 查询门店设备，运行时间
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<DevAlarmCount> GetMsgDevRunTimeAsync(TsysMessageSearchModel searchModel)
        {
            var pars = new MySqlParameter[]
            {
                 new MySqlParameter("devStoreCode",searchModel.C_DevCode),
                 new MySqlParameter("time",searchModel.BeginTime),
            };
            var sql = new StringBuilder();
            // Only status '1' messages of type MSG_TYPE_011 are read, and each row's C_Content is
            // expected to hold a JSON TpushMsgModel.
            sql.Append("select C_Content,D_MsgCreateOn from TSYS_Message where C_Status='1' and C_MsgTypeCode='MSG_TYPE_011' ");
            //门店设备编号
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                sql.Append(" and C_DevStoreCode=@devStoreCode");
            }
            //查询开始时间
            if (searchModel.BeginTime != null)
            {
                // The filter uses a strict greater-than, so a message created exactly at BeginTime
                // is left out.
                sql.Append(@"  and D_MsgCreateOn> @time  ");
            }
            // Ascending order is required because the loop pairs each on event with the next off
            // event in sequence.
            sql.Append(" order by D_MsgCreateOn asc ");
            // firstDate holds the pending on time and lastDate the last off time. The now* and
            // addSpan* fields keep the latest single span, while the total* and all* fields
            // accumulate running time and off gaps respectively.
            DateTime? firstDate = null;
            DateTime? lastDate = null;
            int nowDay = 0;
            int nowHour = 0;
            int nowMinute = 0;
            int totalDay = 0;
            int totalHour = 0;
            int totalMinute = 0;
            int allDay = 0;
            int allHour = 0;
            int allMinute = 0;
            int addSpanDay = 0;
            int addSpanHour = 0;
            int addSpanMinute = 0;
            string firstTime = null, lastTime = null;
            var list = DbContext.Database.GetList<TSYS_Message>(sql.ToString(), pars);
            // Pairing relies on the CreateOn value inside the JSON, while the query ordering uses
            // the D_MsgCreateOn column.
            foreach (var item in list)
            {
                // Any row that fails to deserialize or convert is skipped silently, and the loop
                // keeps whatever state that row had already changed.
                try
                {
                    //转实体
                    var content = JsonConvert.DeserializeObject<TpushMsgModel>(item.C_Content);
                    if (content.Msg == "开启")
                    {
                        // A second on event without an off in between simply replaces the pending
                        // on time.
                        firstDate = string.IsNullOrEmpty(content.CreateOn) ? null : new DateTime?(Convert.ToDateTime(content.CreateOn));
                        if (lastDate != null && firstDate != null)
                        {
                            // A gap is counted only when this on event comes strictly after the
                            // last off event.
                            var result = DateTime.Compare(firstDate.Value, lastDate.Value);
                            //关闭时间小于开启时间
                            if (result > 0)
                            {
                                var span = firstDate.Value.Subtract(lastDate.Value);
                                //今天开机天数
                                addSpanDay = span.Days;
                                //今天开机小时
                                addSpanHour = span.Hours;
                                addSpanMinute = span.Minutes;
                                //总时间相加
                                allMinute = allMinute + addSpanMinute;
                                // One carry is always enough here: minutes stay below 60 on each
                                // side, so their sum is below 120. Hours reach at most 23 + 1 + 23
                                // = 47, so one subtraction of 24 brings them back into range.
                                if (allMinute >= 60)
                                {
                                    allHour++;
                                    allMinute = allMinute - 60;
                                }
                                allHour = allHour + addSpanHour;
                                if (allHour >= 24)
                                {
                                    allDay++;
                                    allHour = allHour - 24;
                                }
                                allDay = allDay + addSpanDay;
                            }

                        }
                        // Clearing the last off time ensures each off-to-on gap is added only
                        // once.
                        lastDate = null;
                        //首开时间
                        if (firstTime == null)
                        {
                            firstTime = content.CreateOn;
                        }
                    }
                    else if (content.Msg == "关闭")
                    {
                        // An off event with no pending on time, such as a repeated off, is
                        // ignored.
                        if (firstDate != null)
                        {
                            //最后昨日关机时间
                            lastTime = content.CreateOn;
                            lastDate = string.IsNullOrEmpty(content.CreateOn) ? null : new DateTime?(Convert.ToDateTime(content.CreateOn));
                            // For example, an on event at 08:10 and an off event at 11:30 give a
                            // span of 0 days, 3 hours and 20 minutes. Added to a running 50
                            // minutes, totalMinute becomes 70, which carries to 1 hour and 10
                            // minutes, for a total of 0.4.10.
                            var span = lastDate.Value.Subtract(firstDate.Value);
                            nowDay = span.Days;
                            nowHour = span.Hours;
                            nowMinute = span.Minutes;
                            //总时间相加
                            totalMinute = totalMinute + nowMinute;
                            if (totalMinute >= 60)
                            {
                                totalHour++;
                                totalMinute = totalMinute - 60;
                            }
                            totalHour = totalHour + nowHour;
                            if (totalHour >= 24)
                            {
                                totalDay++;
                                totalHour = totalHour - 24;
                            }

                            totalDay = totalDay + nowDay;
                            // Clearing the pending on time closes the pair, so the next off event
                            // needs a new on event first.
                            firstDate = null;
                        }
                    }
                }
                catch (Exception)
                {

                }

            }

            DevAlarmCount info = new DevAlarmCount();
            info.FiratOnDate = firstTime;
            info.LastOffDate = lastTime;
            // Each time value is rendered as days.hours.minutes; for example, 1 day, 2 hours and 5
            // minutes becomes "1.2.5".
            info.nowTime = nowDay + "." + nowHour + "." + nowMinute;
            info.TotalTime = totalDay + "." + totalHour + "." + totalMinute;

            // The Spot fields describe off periods between runs: the latest gap and the sum of all
            // counted gaps.
            info.nowSpotTime = addSpanDay + "." + addSpanHour + "." + addSpanMinute;
            info.TotalSpotTime = allDay + "." + allHour + "." + allMinute;
            return Task.FromResult(info);
        }
    }
}
