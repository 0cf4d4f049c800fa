/*
 * Reads inspection record items from MySQL with raw SQL and shapes them into view models for three
 * things: one item's alarm detail, the items of a spot's latest record, and a weekly
 * fire-prevention summary. Each query returns flat rows, one row per joined image or content. The
 * C# side groups these rows by item or group id. It takes scalar fields from the first row of each
 * group and gathers the image rows into lists. None of the methods await; each one wraps its
 * result in an already completed task.
 */
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Common;
using MySqlConnector;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem, Guid>, ITispRecordItemRepository
    {
        /// <summary>
        /// 获取巡检报警明细
        /// </summary>
        /// <param name="itemId">明细Id</param>
        /// <returns>报警明细列表</returns>
        public Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByRecordItemIdAsync(Guid itemId)
        {
            // The parameter name ItemId binds to @ItemId in the SQL text.
            MySqlParameter[] parameters =
            {
                    new MySqlParameter("ItemId", itemId)
            };

            // The LEFT JOIN on TISP_RecordImage yields one row per image. An item with no images
            // still yields one row, with null image columns. The other joins add the content, spot
            // and reporting user details.
            string sql = "SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,E.C_Name AS SpotName,E.C_StoreCode,E.C_QRCode,E.C_Number AS SpotNumber,E.C_Position AS SpotPosition ,F.C_Name AS ReportUserName,F.C_Mobile AS ReportUserMobile FROM TISP_RecordItem A LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy WHERE A.C_ID  = @ItemId ";
            var models = base.DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, parameters);
            // When no row matches, the task result is null, not an empty list. The other two
            // methods return an empty list in this case.
            if (models == null || models.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<TispRecordItemAlarmDetailViewModel>>(null);
            }

            // The WHERE clause filters on one item id, so grouping gives at most one group. For
            // example, an item with three images comes back as three rows and becomes one view
            // model with three images. An item with no images comes back as one row with a null
            // image id, which the Where filter drops, leaving an empty list.
            IEnumerable<TispRecordItemAlarmDetailViewModel> data = (models.GroupBy(b => b.C_ID).Select(g => new TispRecordItemAlarmDetailViewModel()
            {
                C_ID = g.Key,
                C_RecordCode = g.First().C_RecordCode,
                C_ContentCode = g.First().C_ContentCode,
                C_SpotContentCode = g.First().C_SpotContentCode,
                C_InspectionContent = g.First().C_InspectionContent,
                C_Remark = g.First().C_Remark,
                C_Status = g.First().C_Status,
                C_AlarmLevel = g.First().C_AlarmLevel,
                C_Name = g.First().C_Name,
                D_CreateOn = g.First().D_CreateOn,
                SpotName = g.First().SpotName,
                C_StoreCode = g.First().C_StoreCode,
                C_QRCode = g.First().C_QRCode,
                SpotNumber = g.First().SpotNumber,
                SpotPosition = g.First().SpotPosition,
                ReportUserName = g.First().ReportUserName,
                ReportUserMobile = g.First().ReportUserMobile,
                RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage()
                {
                    C_RecordImageId = c.C_RecordImageId,
                    C_ImageURL = c.C_ImageURL,
                    RecordImageStatus = c.RecordImageStatus
                }).ToList()
            }));

            // data is a deferred LINQ query. The grouping runs when the caller enumerates it, and
            // runs again on each enumeration.
            return Task.FromResult(data);
        }

        /// <summary>
        /// 获取巡检报警明细
        /// </summary>
        /// <param name="QRCode">QRCode</param>
        /// <param name="storeCode">storeCode</param>
        /// <returns>报警明细列表</returns>
        public Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetNewRecordByQRCodeAsync(string QRCode, string storeCode)
        {
            // The names match @QRCode and @storeCode in the SQL.
            MySqlParameter[] parameters =
            {
                    new MySqlParameter("QRCode", QRCode),
                    new MySqlParameter("storeCode", storeCode)
            };

            // The inner join on D keeps only records whose D_CreateOn equals the latest D_CreateOn
            // for their spot. Two records that tie on that time both stay. The user variable @i is
            // reset to 0 by the cross-joined derived table and numbers the rows as pm. The outer
            // GROUP BY IFNULL(C_RecordImageId, UUID()) merges rows that share an image id, such as
            // one image repeated by two joined security items. Rows without an image each get a
            // fresh UUID, so they never merge.
            var sql = "SELECT * FROM (SELECT  (@i:=@i+1) as pm , A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,E.C_Name AS SpotName,E.C_Number AS SpotNumber,E.C_Position AS SpotPosition ,F.C_Name AS ReportUserName,D.D_CreateOn AS ReportCreateOn,G.C_Status AS SecurityStatus  FROM (SELECT @i:=0) AS i, TISP_RecordItem A LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID INNER JOIN (SELECT A.* FROM TISP_Record A,(SELECT C_SpotCode, max(D_CreateOn) maxTime FROM TISP_Record GROUP BY C_SpotCode) B WHERE A.C_SpotCode = B.C_SpotCode AND A.D_CreateOn = B.maxTime)D ON D.C_ID = A.C_RecordCode LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy LEFT JOIN TISP_SecurityItem G ON G.C_RecordItemCode = A.C_ID WHERE E.C_QRCode =@QRCode AND E.C_StoreCode =@storeCode )AA GROUP BY IFNULL(AA.C_RecordImageId,UUID())";
            var models = base.DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, parameters);
            // Unlike the alarm-detail lookup, no match gives an empty list rather than null.
            if (models == null || models.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<TispRecordItemAlarmDetailViewModel>>(new List<TispRecordItemAlarmDetailViewModel>());
            }

            // The latest record can hold many items, so this can produce several groups, one view
            // model per item. Each group also carries the audit fields and SecurityStatus.
            IEnumerable<TispRecordItemAlarmDetailViewModel> data = (models.GroupBy(b => b.C_ID).Select(g => new TispRecordItemAlarmDetailViewModel()
            {
                C_ID = g.First().C_ID,
                C_RecordCode = g.First().C_RecordCode,
                C_ContentCode = g.First().C_ContentCode,
                C_SpotContentCode = g.First().C_SpotContentCode,
                C_InspectionContent = g.First().C_InspectionContent,
                C_Remark = g.First().C_Remark,
                C_Status = g.First().C_Status,
                C_AlarmLevel = g.First().C_AlarmLevel,
                C_Name = g.First().C_Name,
                D_CreateOn = g.First().D_CreateOn,
                D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                C_CreateBy = g.First().C_CreateBy,
                C_LastUpdatedBy = g.First().C_LastUpdatedBy,
                SpotName = g.First().SpotName,
                SpotNumber = g.First().SpotNumber,
                SpotPosition = g.First().SpotPosition,
                ReportUserName = g.First().ReportUserName,
                SecurityStatus = g.First().SecurityStatus,
                RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage()
                {
                    C_RecordImageId = c.C_RecordImageId,
                    C_ImageURL = c.C_ImageURL,
                    RecordImageStatus = c.RecordImageStatus
                }).ToList()
            }));

            return Task.FromResult(data);
        }

        /// <summary>
        /// 获取消防周报
        /// </summary>
        /// <param name="start">开始时间</param>
        /// <param name="end">结束时间</param>
        /// <param name="storeCode">门店编码</param>
        /// <returns>消防周报列表</returns>
        public Task<IEnumerable<FirePreventionWeekRecordViewModel>> GetFirePreventionWeekRecordAsync(DateTime start, DateTime end, string storeCode)
        {
            // start and end feed a BETWEEN, which includes both bounds.
            MySqlParameter[] parameters =
            {
                    new MySqlParameter("start", start),
                    new MySqlParameter("end", end),
                    new MySqlParameter("storeCode", storeCode)
            };

            // The query starts from the store's content groups that have C_Status '1' and I_Type
            // 1, and expands each group to its contents through H. Each content is then
            // left-joined to the store's record items created in the window, matched by content
            // id. A content with no item in range therefore still yields a row, with a null
            // status. Inside the subquery the alias H names users, but the outer ON clause uses
            // the outer H, which is the content.
            var sql = @"SELECT A.G_ID,A.C_Name, M.C_Status ,M.C_Number , SpotName,H.C_Name AS C_InspectionContent 
FROM TISP_ContentGroup A 
LEFT JOIN TISP_ContentGroupItem B ON B.G_ContentGroupCode = A.G_ID
LEFT JOIN TISP_Content H ON H.C_ID = B.G_ContentCode
LEFT JOIN
(
SELECT B.C_ID,A.C_Status ,A.D_CreateOn,A.C_InspectionContent AS AbnormalContent,A.C_Remark,E.C_Number ,E.C_Name AS SpotName,H.C_Name AS UserName
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode
LEFT JOIN TSYS_User H ON H.C_UserID = A.C_CreateBy
WHERE A.D_CreateOn BETWEEN  @start and @end AND E.C_StoreCode =@storeCode
)M
ON M.C_ID = H.C_ID
WHERE A.C_Status = '1' AND A.I_Type = 1 AND A.C_StoreCode =@storeCode ";
            var models = base.DbContext.Database.GetList2<FirePreventionWeekRecordDto>(sql, parameters);
            if (models == null || models.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<FirePreventionWeekRecordViewModel>>(new List<FirePreventionWeekRecordViewModel>());
            }

            // A group is 异常 if any of its rows has status "2" or "3"; otherwise it is 正常, which
            // includes groups whose statuses are all null. For example, statuses {null, "2", "1"}
            // give 异常 with a Result of 已处理.
            IEnumerable<FirePreventionWeekRecordViewModel> data = (models.GroupBy(b => b.G_ID).Select(g => new FirePreventionWeekRecordViewModel()
            {
                G_ID = g.First().G_ID,
                CheckSituation = g.Any(i => i.C_Status == "3" || i.C_Status == "2") ? "异常" : "正常",
                C_Name = g.First().C_Name,
                Result = MergeExcResult(g.Where(c => c.C_Status == "3" || c.C_Status == "2"))
            }));

            return Task.FromResult(data);
        }

        /// <summary>
        /// 计算处理结果
        /// </summary>
        /// <param name="abnormalRecords">异常记录列表</param>
        /// <returns>处理结果</returns>
        private string MergeExcResult(IEnumerable<FirePreventionWeekRecordDto> abnormalRecords)
        {
            // If there are no abnormal rows the result stays empty, so a normal group gets an
            // empty Result.
            string result = string.Empty;
            foreach (FirePreventionWeekRecordDto info in abnormalRecords)
            {
                // A "3" ends the loop at once, so it wins over any "2". For example, "2" then "3"
                // gives 未处理, and "2" alone gives 已处理.
                if (info.C_Status == "3")
                {
                    result = "未处理";
                    break;
                }

                // A "2" sets 已处理 but keeps looping, so a later "3" can still override it. Any
                // other status leaves the result unchanged.
                if (info.C_Status == "2")
                {
                    result = "已处理";
                }
            }

            return result;
        }
    }
}
