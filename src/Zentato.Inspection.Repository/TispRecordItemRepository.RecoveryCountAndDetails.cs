/*
 * Reads inspection record items from MySQL with raw SQL and maps the rows into view models. The
 * count query counts alarm-status items for a store, and the other two methods return item details
 * together with their images. Each method builds named MySqlParameter values, runs its SQL
 * synchronously through the shared DbContext, and wraps the result in a finished Task. The detail
 * methods flatten one row per image, then group the rows back into one model per item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using MySqlConnector;
using Zentato.Inspection.Model.ViewModel;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.SearchModel;
using Newtonsoft.Json;

namespace Zentato.Inspection.Repository
{
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem, Guid>, ITispRecordItemRepository
    {
        /// <summary>
        /// Counts items whose status is 2, 3 or 4 and whose spot has status '1' in the given store.
        /// Each filter other than the store is optional. The query runs synchronously, and the
        /// returned Task is already completed.
        /// </summary>
        public Task<int> GetAlarmRecoveryRecordsCountAsync(TispRecordAlarmSearchModel searchModel)
        {
            // Every parameter is always supplied, even when its filter is not added to the SQL.
            // MySQL ignores a parameter that the statement does not reference.
            MySqlParameter[] parameter = new MySqlParameter[]{
                new MySqlParameter ("StoreCode", searchModel.C_StoreCode),
                new MySqlParameter ("AreaCode", searchModel.C_AreaCode),
                new MySqlParameter ("start", searchModel.Start),
                new MySqlParameter  ("end", searchModel.End),
                new MySqlParameter  ("spotId", searchModel.SpotId),
                new MySqlParameter  ("createUserId", searchModel.CreateUserId),
                new MySqlParameter  ("updateUserId", searchModel.UpdateUserId)
                };
            // COUNT(DISTINCT A.C_ID) is needed because the join to TISP_RecordImage repeats an
            // item once per image; for example, an item with three images must still count as 1.
            // The WHERE conditions on E also drop any item whose record or spot has no matching
            // row.
            string sql = @"SELECT COUNT(DISTINCT A.C_ID) 
FROM TISP_RecordItem A LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID 
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy 
LEFT JOIN TSYS_User G ON G.C_UserID = A.C_CreateBy 
WHERE (A.C_Status = '2' || A.C_Status = '3' || A.C_Status = '4') AND E.C_Status = '1'  AND E.C_StoreCode =@StoreCode ";
            // A null or empty filter value leaves that condition out of the SQL, so it matches all
            // rows.
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                sql += " AND D.C_SpotCode =@spotId ";
            }
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND E.C_AreaCode =@AreaCode ";
            }
            if (!string.IsNullOrEmpty(searchModel.CreateUserId))
            {
                sql += " AND A.C_CreateBy =@createUserId ";
            }
            if (!string.IsNullOrEmpty(searchModel.UpdateUserId))
            {
                sql += " AND A.C_LastUpdatedBy =@updateUserId ";
            }
            // The date range applies only when both ends are set; if only one is set, the dates
            // are not filtered at all. BETWEEN includes both endpoints.
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sql += " AND A.D_CreateOn between @start and @end";
            }
            var data = DbContext.Database.SqlQuery(sql, parameter);
            // COUNT always returns exactly one row, so the first cell holds the total. It is
            // turned into an int by going through its string form.
            var count = data.Rows[0][0];
            return Task.FromResult(int.Parse(count.ToString()));
        }
        /// <summary>
        /// 获取某条巡检记录的详情
        /// </summary>
        public Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordItemByIdAsync(Guid id)
        {
            MySqlParameter[] parameter = new MySqlParameter[]{
                new MySqlParameter ("id", id)
                };
            // The LEFT JOIN to TISP_RecordImage returns one row per image for the item. An item
            // with no images still returns a single row, with null image columns.
            string sql = @"SELECT A.*,S.C_Name as SpotName,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus FROM TISP_RecordItem A 
LEFT JOIN TISP_Record R on (A.C_RecordCode=R.C_ID)
LEFT JOIN TISP_Spot S on (R.C_SpotCode=S.C_Code)
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID 
WHERE A.C_ID = @id";
            var data = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, parameter);
            // When no row matches, the method returns null rather than an empty sequence, so
            // callers must check for null.
            if (data == null || data.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<TispRecordItemDetailViewModel>>(null);
            }
            else
            {
                // Grouping by C_ID folds the image rows back into one model, and the item fields
                // come from the first row. For example, three rows for one item give one model
                // with three images. A single row with a null image id gives an empty
                // RecordImageList. The GroupBy is deferred and runs again over the in-memory list
                // each time the result is enumerated.
                var model = data.GroupBy(b => b.C_ID).Select(g => new TispRecordItemDetailViewModel()
                {
                    C_ID = g.Key,//当前记录ID
                    C_RecordCode = g.First().C_RecordCode, //记录批次号
                    SpotName = g.First().SpotName, //巡检点名称
                    C_ContentCode = g.First().C_ContentCode, //检查内容编码
                    C_SpotContentCode = g.First().C_SpotContentCode, //巡检点检查内容编码
                    C_InspectionContent = g.First().C_InspectionContent, //巡检点检查内容
                    C_Remark = g.First().C_Remark, //备注
                    C_Status = g.First().C_Status, //状态 0-异常 1-正常 2-报警 3-已处理报警 4-已恢复报警
                    C_AlarmLevel = g.First().C_AlarmLevel, //告警级别
                    C_Name = g.First().C_Name, //巡检内容
                    D_CreateOn = g.First().D_CreateOn,   //创建时间
                    D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                    RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage()
                    {
                        C_RecordImageId = c.C_RecordImageId,
                        C_ImageURL = c.C_ImageURL,
                        RecordImageStatus = c.RecordImageStatus
                    }).ToList()
                });
                return Task.FromResult(model);
            }
        }

        /// <summary>
        /// 根据点的QRCode获取未确认的报警记录
        /// </summary>
        public Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByQRCodeAsync(string QRCode, string storeCode)
        {
            MySqlParameter[] parameter = new MySqlParameter[]{
                new MySqlParameter ("QRCode", QRCode),
                new MySqlParameter ("storeCode", storeCode)
                };
            // This query selects alarms with status '3' that have no C_LastUpdatedBy, on the spot
            // that has this QR code in this store. It is ordered oldest first, and ReportUserName
            // comes from the item's creator.
            string sql = @"SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,E.C_Name AS SpotName,E.C_Number AS SpotNumber,E.C_Position AS SpotPosition ,F.C_Name AS ReportUserName 
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID 
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode 
LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy 
WHERE A.C_Status = '3' AND A.C_LastUpdatedBy IS NULL AND E.C_QRCode = @QRCode AND E.C_StoreCode =@storeCode ORDER BY A.D_CreateOn ASC";
            var data = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, parameter);
            if (data == null || data.FirstOrDefault() == null)
            {
                // As in the detail lookup, no match gives null instead of an empty sequence.
                return Task.FromResult<IEnumerable<TispRecordItemAlarmDetailViewModel>>(null);
            }
            else
            {
                // In-memory GroupBy keeps groups in the order each key first appears, so the
                // models stay sorted by D_CreateOn ascending, as the SQL ordered them.
                var model = data.GroupBy(b => b.C_ID).Select(g => new TispRecordItemAlarmDetailViewModel()
                {
                    C_ID = g.Key,//当前记录ID
                    C_RecordCode = g.First().C_RecordCode, //记录批次号
                    C_ContentCode = g.First().C_ContentCode, //检查内容编码
                    C_SpotContentCode = g.First().C_SpotContentCode, //巡检点检查内容编码
                    C_InspectionContent = g.First().C_InspectionContent, //巡检点检查内容
                    C_Remark = g.First().C_Remark, //备注
                    C_Status = g.First().C_Status, //状态 0-异常 1-正常 2-报警 3-已处理报警 4-已恢复报警
                    C_AlarmLevel = g.First().C_AlarmLevel, //告警级别
                    C_Name = g.First().C_Name, //巡检内容
                    D_CreateOn = g.First().D_CreateOn,   //创建时间
                    SpotName = g.First().SpotName,
                    SpotNumber = g.First().SpotNumber,
                    SpotPosition = g.First().SpotPosition,
                    ReportUserName = g.First().ReportUserName,
                    RecordImageList = g.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage()
                    {
                        C_RecordImageId = c.C_RecordImageId,
                        C_ImageURL = c.C_ImageURL,
                        RecordImageStatus = c.RecordImageStatus
                    }).ToList()
                });
                return Task.FromResult(model);
            }
        }
    }
}
