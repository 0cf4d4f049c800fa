/*
 * Record-item queries keyed by record id, by spot and content, or by alarm search fields, together
 * with the repository's constructor. Each method builds parameterised SQL and reads rows through
 * DbContext.Database.GetList. Where images are joined, it folds the one-row-per-image results back
 * into one view model per item id. Results are wrapped in completed Tasks; the list methods return
 * null when GetList yields null, and the content check returns 0 or 1.
 */
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem, Guid>, ITispRecordItemRepository
    {
        /// <summary>
        /// Passes the injected context to RepositoryBase; this class adds no state of its own.
        /// </summary>
        public TispRecordItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Looks only at the newest item for this spot and content: the query returns all matching
        /// items newest first, and FirstOrDefault keeps the first. The result is 1 when that item
        /// has status '0' or '3', and 0 when it has another status or no item exists, so older
        /// items never affect the answer.
        /// </summary>
        public Task<int> GetContentAlarmCout(Guid contentId, Guid spotId)
        {
            MySqlParameter[] sqlParameter = new MySqlParameter[]
                {
                    new MySqlParameter("contentId", contentId),
                     new MySqlParameter("spotId", spotId)
                };
            string sql = @"SELECT B.* FROM TISP_Record A
INNER JOIN TISP_RecordItem B
ON A.C_ID = B.C_RecordCode
WHERE A.C_SpotCode =@spotId AND B.C_ContentCode =@contentId
ORDER BY B.D_CreateOn DESC
";
            var result = DbContext.Database.GetList<TISP_RecordItem>(sql, sqlParameter).FirstOrDefault();
            if (result != null && (result.C_Status == "0" || result.C_Status == "3"))
            {
                //此稽查项目存在 代点巡 未点巡 的记录
                return Task.FromResult(1);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns every item of one record with its images and creator name, one model per item
        /// id. The query has no ORDER BY, so item order follows whatever the database returns.
        /// </summary>
        public Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordsConditionAsync(Guid recordId)
        {
            MySqlParameter[] sqlParameter = new MySqlParameter[] { new MySqlParameter("recordId", recordId) };
            var sql = @"SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,D.C_Name AS ReportUserName
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID
LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy
WHERE A.C_RecordCode = @recordId";
            var records = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, sqlParameter);
            if (records != null && records.First() != null)
            {
                // res is a deferred LINQ query: the grouping runs when the caller enumerates it,
                // and again on each further enumeration.
                var res = from a in records group a by new { a.C_ID } into b select (new TispRecordItemDetailViewModel { C_ID = b.Key.C_ID ,C_RecordCode = b.First().C_RecordCode ,C_ContentCode= b.First().C_ContentCode ,C_SpotContentCode = b.First().C_SpotContentCode ,C_InspectionContent = b.First().C_InspectionContent ,D_CreateOn = b.First().D_CreateOn,C_Remark = b.First().C_Remark,C_Status = b.First().C_Status,C_AlarmLevel = b.First().C_AlarmLevel,C_Name = b.First().C_Name, ReportUserName = b.First().ReportUserName,
                    RecordImageList = b.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage { C_RecordImageId = c.C_RecordImageId, C_ImageURL = c.C_ImageURL,RecordImageStatus = c.RecordImageStatus}).ToList() });
                return Task.FromResult(res);
            }
            return Task.FromResult<IEnumerable<TispRecordItemDetailViewModel>>(null);
        }

        /// <summary>
        /// Like GetRecordsConditionAsync, but items are split into one inner list per content code,
        /// oldest items first.
        /// </summary>
        public Task<List<List<TispRecordItemDetailViewModel>>> GetRecordItemsByRecordIdAsync(Guid recordId)
        {
            MySqlParameter[] sqlParameter = new MySqlParameter[] { new MySqlParameter("recordId", recordId) };
            var sql = @"SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,D.C_Name AS ReportUserName
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID
LEFT JOIN TSYS_User D ON D.C_UserID = A.C_CreateBy
WHERE A.C_RecordCode = @recordId " +
               " ORDER BY A.D_CreateOn ASC ";
            var records = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, sqlParameter);
            if (records != null && records.First() != null)
            {
                // Groups appear in the order their content code is first met in the ascending
                // rows, so the outer list follows each content's earliest item. For example, rows
                // for items X1 and X2 of content P and item Y1 of content Q give [[X1, X2], [Y1]],
                // with each item carrying its images.
                var res = records.GroupBy(s => s.C_ContentCode);
                List<List<TispRecordItemDetailViewModel>> result = new List<List<TispRecordItemDetailViewModel>>();
                foreach (var item in res)
                {
                    // Within one content code, image rows are folded per item id as in the other
                    // methods. ToList materialises each inner list before it is added.
                    var group = from a in item group a by new { a.C_ID } into b select (new TispRecordItemDetailViewModel { C_ID = b.Key.C_ID, C_RecordCode = b.First().C_RecordCode, C_ContentCode = b.First().C_ContentCode, C_SpotContentCode = b.First().C_SpotContentCode, C_InspectionContent = b.First().C_InspectionContent, D_CreateOn = b.First().D_CreateOn, C_Remark = b.First().C_Remark, C_Status = b.First().C_Status, C_AlarmLevel = b.First().C_AlarmLevel, C_Name = b.First().C_Name, ReportUserName = b.First().ReportUserName,
                        RecordImageList = b.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage { C_RecordImageId = c.C_RecordImageId, C_ImageURL = c.C_ImageURL,RecordImageStatus =c.RecordImageStatus}).ToList() });
                    result.Add(group.ToList());
                }

                return Task.FromResult(result);
            }
            return Task.FromResult<List<List<TispRecordItemDetailViewModel>>>(null);
        }

        /// <summary>
        /// Alarm list limited to items in status '0' with no last updater, on an active spot in the
        /// store. It uses the same filters as GetAlarmRecordsCountAsync, except that the store is
        /// always required here, and it carries no area name.
        /// </summary>
        public Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordsAsync(TispRecordAlarmSearchModel searchModel)
        {
            MySqlParameter[] sqlParameter = new MySqlParameter[]
                {
                    new MySqlParameter("StoreCode", searchModel.C_StoreCode),
                    new MySqlParameter("AreaCode", searchModel.C_AreaCode),
                    new MySqlParameter("start", searchModel.Start),
                    new MySqlParameter("end", searchModel.End),
                    new MySqlParameter("spotId", searchModel.SpotId),
                    new MySqlParameter("createUserId", searchModel.CreateUserId)
                };
            string sql = @"SELECT A.*,B.C_AlarmLevel,B.C_Name,C.C_ID AS C_RecordImageId ,C.C_ImageURL,C.C_Status AS RecordImageStatus,E.C_Name AS SpotName,E.C_Number AS SpotNumber,F.C_Name AS ReportUserName 
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_RecordImage C ON C.C_RecordItemCode = A.C_ID 
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode 
LEFT JOIN TSYS_User F ON F.C_UserID = A.C_CreateBy   WHERE A.C_Status = '0' " +
                " AND A.C_LastUpdatedBy IS NULL " +
                " AND E.C_Status = '1' AND E.C_StoreCode = @StoreCode ";

            // Each optional filter is added only for a non-empty value.
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode))
            {
                sql += " AND E.C_AreaCode =@AreaCode ";
            }
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                sql += " AND D.C_SpotCode =@spotId ";
            }
            if (!string.IsNullOrEmpty(searchModel.CreateUserId))
            {
                sql += " AND D.C_CreateBy =@createUserId ";
            }
            // The date range needs both bounds set and is tested against the record's creation
            // time.
            if (searchModel.Start != DateTime.MinValue && searchModel.End != DateTime.MinValue)
            {
                sql += " AND D.D_CreateOn between @start and @end";
            }
            // Newest first; the grouping below keeps this order.
            sql += " ORDER BY A.D_CreateOn DESC";
            var records = DbContext.Database.GetList<TispRecordItemWithImageViewModel>(sql, sqlParameter);
            if (records != null && records.First() != null)
            {
                var res = from a in records
                          group a by new { a.C_ID } into b
                          select (new TispRecordItemDetailViewModel
                          {
                              C_ID = b.Key.C_ID,
                              C_RecordCode = b.First().C_RecordCode,
                              C_ContentCode = b.First().C_ContentCode,
                              C_SpotContentCode = b.First().C_SpotContentCode,
                              C_InspectionContent = b.First().C_InspectionContent,
                              C_Remark = b.First().C_Remark,
                              C_Status = b.First().C_Status,
                              C_AlarmLevel = b.First().C_AlarmLevel,
                              C_Name = b.First().C_Name,
                              SpotName = b.First().SpotName,
                              SpotNumber = b.First().SpotNumber,
                              ReportUserName = b.First().ReportUserName,
                              D_CreateOn = b.First().D_CreateOn,
                              RecordImageList = b.Where(c => c.C_RecordImageId != null).Select(c => new RecordImage { C_RecordImageId = c.C_RecordImageId, C_ImageURL = c.C_ImageURL,RecordImageStatus =c.RecordImageStatus }).ToList()
                          });
                // Totals counts distinct items. With IsPagination on, PageIndex is 1-based, so
                // PageIndex 2 with PageSize 20 returns items 21 to 40. Each ToList call on res
                // regroups the rows.
                var page = new PageData<TispRecordItemDetailViewModel>()
                {
                    Totals = res.ToList().Count,
                    Rows = searchModel.IsPagination ? res.ToList().Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize).ToList() : res.ToList()
                };
                return Task.FromResult(page);
            }
            // Reached when GetList returns null.
            return Task.FromResult<PageData<TispRecordItemDetailViewModel>>(null);
        }
    }
}
