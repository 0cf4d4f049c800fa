/*
 * Finds reports whose C_Status is '1' and that match the filled-in fields of a ReportSearchModel,
 * newest first. The SQL gets one appended condition per non-empty filter, with values bound as
 * MySQL parameters, and runs through GetList. The total count is written back onto the search
 * model before any in-memory paging, and the ready result is wrapped in a completed Task.
 */
using MySqlConnector;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 报告 Repository实现类
    /// </summary>
    public class ReportRepository : RepositoryBase<TISP_Report, Guid>, IReportRepository
    {
        public ReportRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }

        /// <summary>
        /// 多条件查询  getDataWithoutTemplateData
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<ReportViewModel>> GetWithoutReportData(ReportSearchModel searchModel)
        {
            // Every parameter is supplied each time; the SQL refers only to those whose condition
            // is appended below.
            var pars = new MySqlParameter[] {
                new MySqlParameter("id", searchModel.Id),
                new MySqlParameter("StoreCode", searchModel.StoreCode),
                new MySqlParameter("start", searchModel.Start),
                new MySqlParameter("end", searchModel.End),
                new MySqlParameter("name",searchModel.C_Name),
                new MySqlParameter("type",searchModel.I_Type),
                new MySqlParameter("groupName",searchModel.C_GroupName),


            };

            // The derived table lets the outer WHERE use plain column names; C_Name there is the
            // report's name, since the device name is aliased C_DevName.
            var strSql = @"select * from (
SELECT R.G_ID,R.C_Name,R.C_StoreCode,D.C_Name as C_DevName,D.C_NumberCode as C_DevNumber,R.I_Type,R.C_GroupName,R.D_CreateTime,R.C_Remark,R.D_Start,R.D_End,R.C_Status 
FROM TISP_Report R
LEFT JOIN TDEV_DevStore D on (R.C_DevStoreCode=D.C_ID)
) tab WHERE C_Status = '1' ";

            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                strSql += " AND  C_Name = @name";
            }
            if (searchModel.I_Type != 0)
            {
                strSql += " AND I_Type = @type";
            }
            if (!string.IsNullOrEmpty(searchModel.C_GroupName))
            {
                strSql += " AND C_GroupName = @groupName";
            }
            if (!string.IsNullOrEmpty(searchModel.StoreCode))
            {
                strSql += "   AND C_StoreCode = @StoreCode ";
            }
            // The date range applies only when both Start and End are set; if either is still
            // MinValue no date condition is added.
            if (searchModel.End != DateTimeOffset.MinValue && searchModel.Start != DateTimeOffset.MinValue)
            {
                strSql += " AND  D_CreateTime between @start and @end";
            }
            if (!string.IsNullOrEmpty(searchModel.Id))
            {
                strSql += " AND G_ID = @id";
            }


            strSql += " ORDER BY D_CreateTime DESC";

            var list = base.DbContext.Database.GetList<ReportViewModel>(strSql, pars);
            // GetList returns a single null element when nothing matches, so a null first element
            // gives a count of 0; otherwise the count is the full, unpaged number of rows.
            searchModel.TotalCount = list.First() != null ? list.ToList().Count : 0;
            // PageIndex is 1-based: PageIndex 2 with PageSize 20 skips 20 rows and returns rows 21
            // to 40.
            return Task.FromResult(searchModel.IsPagination ? list.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : list);

        }



    }
}
