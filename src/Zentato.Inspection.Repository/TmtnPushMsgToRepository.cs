/*
 * Manages which users receive a device's push messages, stored as TMTN_PushMsgTo rows of device,
 * person, message type and push type, and sends alarm notices to them. The delete and read methods
 * run raw MySQL with named parameters, or an EF Core query, on the injected InspectionDbContext
 * and return their result in a completed Task. PushAlarmMsgAsync loads the device's subscription
 * rows together with active users and active code details. It then handles each row by its push
 * type, emailing the user for PUSH_TYPE_001.
 */
using Microsoft.AspNetCore.NodeServices;
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Newtonsoft.Json;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 推送对象表仓储接口实现
    /// </summary> 
    public class TmtnPushMsgToRepository : RepositoryBase<TMTN_PushMsgTo, string>, ITmtnPushMsgToRepository, IPushMsgRepository
    {
        public TmtnPushMsgToRepository(InspectionDbContext DbContext)
             : base(DbContext)
        {
        }


        /// <summary>
        /// 根据设备编码和人员编码删除设备周边周边人员设置
        /// </summary>
        /// <param name="devId">设备id</param>
        /// <param name="personId">被剔除人员</param>
        /// <returns>删除的行数</returns>
        public Task<int> DeleteByDevPersonIdAsync(string devId, string personId)
        {
            #region sql脚本参数
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("devId", devId)
                ,
                new MySqlParameter("personId", personId)
            };
            #endregion
            #region sql脚本
            // Removes every row for that device and person, whatever their message or push type.
            string sql = @"DELETE from TMTN_PushMsgTo WHERE C_DevStoreCode = @devId AND C_PushPersonCode =@personId";
            #endregion
            int count = DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            return Task.FromResult(count);
        }

        /// <summary>
        /// 根据设备编码和人员编码删除设备周边周边人员设置
        /// </summary>
        /// <param name="devId">设备id</param>
        /// <param name="personStr">以','分割的人员集合</param>
        /// <returns>删除的行数</returns>
        public Task<int> DeleteByDevPersonIdMultipleAsync(string devId, string personStr)
        {
            #region sql脚本参数
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("devId", devId)
            };
            // The split is on the three-character sequence ',' (quote, comma, quote), not a plain
            // comma, so "u1','u2" gives u1 and u2 while "u1,u2" stays one code. A null or empty
            // string still yields one empty entry, so the IN list is never empty.
            string[] persons = (personStr ?? string.Empty).Split(new[] { "','" }, StringSplitOptions.None);
            List<MySqlParameter> parameters = new List<MySqlParameter>(mySqlParameter);
            List<string> personNames = new List<string>();
            for (int i = 0; i < persons.Length; i++)
            {
                // Each code gets its own numbered parameter, and the names form the IN list, e.g.
                // IN (@person0,@person1).
                parameters.Add(new MySqlParameter("person" + i, persons[i]));
                personNames.Add("@person" + i);
            }
            #endregion
            #region sql脚本
            string sql = $@"DELETE from TMTN_PushMsgTo WHERE C_DevStoreCode = @devId AND C_PushPersonCode  in ({string.Join(",", personNames)})";
            #endregion
            int count = DbContext.Database.ExecuteSqlNoQuery(sql, parameters.ToArray());
            return Task.FromResult(count);
        }

        /// <summary>
        /// 根据设备编码及消息类型编码查询消息接收用户
        /// </summary>
        /// <param name="devStoreCode">设备编码</param>
        /// <param name="msgTypeCode">消息类型</param>
        /// <returns>IEnumerable<TSYS_User></returns>
        public Task<IEnumerable<TSYS_User>> GetPushMsgUserByAsync(string devStoreCode, string msgTypeCode)
        {
            #region sql脚本参数
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
             {
                new MySqlParameter("devStoreCode", devStoreCode)
                ,new MySqlParameter("msgTypeCode", msgTypeCode)
            };
            #endregion
            #region sql脚本
            // Returns active users (C_Status '1') subscribed to this device and type, one row per
            // subscription row, so a user with several push types for the type comes back more
            // than once.
            string sql = @"SELECT B.* FROM TMTN_PushMsgTo A
INNER JOIN TSYS_User B
ON A.C_PushPersonCode = B.C_UserID
WHERE A.C_DevStoreCode = @devStoreCode AND A.C_MsgTypeCode = @msgTypeCode AND B.C_Status = '1'";
            #endregion
            IEnumerable<TSYS_User> list = DbContext.Database.GetList<TSYS_User>(sql, mySqlParameter);
            return Task.FromResult(list);
        }

        /// <summary>
        /// 根据设备编码查询消息接收用户
        /// </summary>
        /// <param name="devStoreCode">设备编码</param>
        /// <returns>IEnumerable<TmtnPushMsgToUserViewModel></returns>
        public Task<IEnumerable<TmtnPushMsgToUserViewModel>> GetPushMsgToUsersByAsync(string devStoreCode)
        {
            #region sql脚本参数
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
             {
                new MySqlParameter("devStoreCode", devStoreCode)
            };
            #endregion
            #region sql脚本
            // Putting C.C_Status = '1' in WHERE drops users with no active role despite the LEFT
            // JOINs. GROUP BY C_UserID then keeps one row per user, so only one role name is
            // returned even when a user has several roles.
            string sql = @"SELECT A.C_UserID as PushPersonCode,A.C_Name as PushPersonName,C.C_Name as RoleName
From TSYS_User A 
LEFT JOIN TSYS_UserRole B ON A.C_UserID = B.C_UserCode 
LEFT JOIN TSYS_Role C ON C.C_Code = B.C_RoleCode 
INNER JOIN TMTN_PushMsgTo D ON D.C_PushPersonCode = A.C_UserID
WHERE D.C_DevStoreCode = @devStoreCode And A.C_Status = '1' And C.C_Status = '1' GROUP BY A.C_UserID";
            #endregion
            IEnumerable<TmtnPushMsgToUserViewModel> list = DbContext.Database.GetList<TmtnPushMsgToUserViewModel>(sql, mySqlParameter);
            return Task.FromResult(list);
        }

        /// <summary>
        /// 根据设备编码查询消息接收类型及推送方式
        /// </summary>
        /// <param name="devStoreCode">设备编码</param>
        /// <param name="userCode">用户编码</param>
        /// <returns>TmtnUserPushMsgToViewModel</returns>
        public Task<TmtnUserPushMsgToViewModel> GetPushMsgTosByAsync(string devStoreCode, string userCode)
        {
            // Both lists are projected in the same order from the same materialized rows, so
            // position i in each comes from one subscription row, and repeated types are kept.
            var pushMsgTos = DbContext.TMTN_PushMsgTo.Where(x => x.C_DevStoreCode == devStoreCode && x.C_PushPersonCode == userCode).ToList();
            List<string> MsgTypes = pushMsgTos.Select(y => y.C_MsgTypeCode).ToList();
            List<string> pushTypes = pushMsgTos.Select(y => y.C_PushTypeCode).ToList();
            TmtnUserPushMsgToViewModel pushModel = new TmtnUserPushMsgToViewModel()
            {
                DevStoreCode = devStoreCode,
                UserCode = userCode,
                MsgTypeList = MsgTypes,
                PushTypeList = pushTypes
            };
            return Task.FromResult(pushModel);
        }


        /// <summary>
        /// 推送报警MSg
        /// </summary>
        public async Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel)
        {



            #region verify para
            #region obtaion data
            // The subscription query is deferred and runs when the loop starts, after users and
            // code details are loaded in full; only rows with status 1 are kept in both.
            IEnumerable<TMTN_PushMsgTo> pushMsgTolist = DbContext.Set<TMTN_PushMsgTo>().Where(i => i.C_DevStoreCode.Equals(pushModel.C_DevStoreCode)).AsEnumerable();
            IList<TSYS_User> userList = DbContext.Set<TSYS_User>().Where(x => x.C_Status == "1").AsEnumerable().ToList();
            IList<TBDM_CodeDetail> tBDMCodeDetailList = DbContext.Set<TBDM_CodeDetail>().Where(x => x.C_Status == "1").AsEnumerable().ToList();
            #endregion
            #endregion



            #region insert msgResult

            foreach (var pushMsgToItem in pushMsgTolist)
            {
                // The user id is compared as a string with C_PushPersonCode, so a subscription
                // whose person is not an active user is skipped.
                TSYS_User user = userList.Where(x => x.C_UserID.ToString() == pushMsgToItem.C_PushPersonCode).FirstOrDefault();
                if (user == null)
                {
                    continue;
                }

                IList<string> sendUserWechatIDList = new List<string>();
                IList<TMTN_PushMsgResult> pushMsgResultList = new List<TMTN_PushMsgResult>();


                #region modeType 1-email
                // Mail is sent only when the user has an address. The body is HTML paragraphs of
                // device number, name, message, address and the current local time. The argument
                // after the address is the name of the active code detail matching the message
                // type, or null when none matches.
                if ("PUSH_TYPE_001".Equals(pushMsgToItem.C_PushTypeCode))
                {
                    string email = user.C_Email;
                    if (!string.IsNullOrEmpty(email))
                    {
                        var cont = "<p><td>设备编号:</td>" + pushModel.DevNumber + "</p>" + "<p><td>设备名称:</td>" + pushModel.DevName + "</p>"
                            + "<p><td>消息内容:</td>" + pushModel.Msg + "</p>" + "<p><td>设备地址:</td>" + pushModel.DevAddress + "</p>" + "<p><td> 报警时间:</td> " + DateTime.Now.ToString() + " </p> ";
                        EmailHelper.SendEmail(email,
                            tBDMCodeDetailList.Where(i => i.C_Code == pushMsgToItem.C_MsgTypeCode).Select(x => x.C_Name).FirstOrDefault(),
                            pushModel.Subject,
                            cont);
                    }

                }
                #endregion

                #region modeType 2-wechat
                // For PUSH_TYPE_002 a payload with fixed values is built, and the user's WeChat id
                // plus a result record with a new GUID and status 1 go into lists created for this
                // subscription row.
                if ("PUSH_TYPE_002".Equals(pushMsgToItem.C_PushTypeCode))
                {
                    var msg = new
                    {
                        first = new
                        {
                            value = "niu",
                        },
                        keyword1 = new
                        {
                            value = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                        },
                        keyword2 = new
                        {
                            value = "异常"
                        },
                        r3 = new
                        {
                            value = "大门损坏"
                        },
                        remark = new
                        {
                            value = "msg"
                        }
                    };
                    sendUserWechatIDList.Add(user.C_WechatID);
                    pushMsgResultList.Add(new TMTN_PushMsgResult()
                    {
                        C_ID = Guid.NewGuid().ToString(),
                        D_CreateOn = DateTime.Now,
                        C_Status = "1",

                    });
                }
                #endregion
            }

            // Returns true once every subscription row has been handled.
            return await Task.FromResult(true);
        }
        #endregion
    }
}
