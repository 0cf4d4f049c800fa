/*
 * Lists alarm recording entries with their camera name and their camera service type name and
 * value. The list is filtered by whichever search fields are set. The total match count is written
 * back to the search model before optional paging, and the result is wrapped in a completed task.
 */
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Repository.MTN.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 报警录像记录仓储实现
    /// </summary>
    public class mtnAlarmShadowRecordRepository : RepositoryBase<TMTN_AlarmShadowRecord, string>, ImtnAlarmShadowRecordRepository
    {
        public mtnAlarmShadowRecordRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 取得分页列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<AlarmShadowRecordModel>> GetList(AlarmShadowRecordSearch searchModel)
        {
            // All five parameters are always passed; only the ones whose clause is appended are
            // used.
            MySqlParameter[] parmList = {
                new MySqlParameter { ParameterName = "id", Value = searchModel.C_ID },
                new MySqlParameter { ParameterName = "pushMsgResultCode", Value = searchModel.C_PushMsgResultCode },
                new MySqlParameter { ParameterName = "devCode", Value = searchModel.C_DevCode },
                new MySqlParameter { ParameterName = "type", Value = searchModel.C_Type },
                new MySqlParameter { ParameterName = "cameraServiceType", Value = searchModel.C_CameraServiceType }
            };
            StringBuilder sb = new StringBuilder();
            // The joins sit in a derived table so the filters can use bare column names, and where
            // 1=1 lets each filter begin with and. No order by is applied, so the database decides
            // the row order.
            sb.Append(@" select * from (
select m.*,c.C_Name as C_CameraName,d.C_Name as C_CameraServiceTypeName,d.C_Value
from TMTN_AlarmShadowRecord m
LEFT JOIN TMTN_PushMsgResult p on (m.C_PushMsgResultCode=p.C_ID)
LEFT JOIN TBDM_CodeDetail d on (m.C_CameraServiceType=d.C_Code)
LEFT JOIN TVMC_Camera c on (m.C_CameraCode=c.C_ID)
) tab where 1=1
");
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgResultCode))
            {
                sb.Append(" and C_PushMsgResultCode=@pushMsgResultCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                sb.Append(" and C_DevStoreCode=@devCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Type))
            {
                sb.Append(" and C_Type=@type ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_CameraServiceType))
            {
                sb.Append(" and C_CameraServiceType=@cameraServiceType ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sb.Append(" and C_ID=@id ");
            }
            var result = DbContext.Database.GetList<AlarmShadowRecordModel>(sb.ToString(), parmList);
            // A first element of null is treated as no rows, which gives TotalCount 0 and an empty
            // list.
            searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;
            if (searchModel.TotalCount == 0)
            {
                result = new List<AlarmShadowRecordModel>();

            }
            // PageIndex is one-based: PageIndex 1 with PageSize 15 returns rows 1 to 15, while
            // TotalCount still holds the unpaged count.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }
    }
}
