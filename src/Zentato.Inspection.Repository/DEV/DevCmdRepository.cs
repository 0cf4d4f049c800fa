/*
 * Lists TDEV_Cmd command rows together with their type name from TBDM_CodeDetail and their
 * organization name from TSYS_Org. A filter is added only for each search field that is not empty,
 * and the name filter matches substrings. The unpaged count is stored on the search model, and a
 * page can then be cut from the sorted list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV.Interface;
namespace Zentato.Inspection.Repository.DEV
{
    public class DevCmdRepository : RepositoryBase<TDEV_Cmd, string>, IDevCmdRepository
    {
        public DevCmdRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 获取设备指令列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevCmdViewModel>> GetConditionAsync(DevCmdSearchModel searchModel)
        {
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("name","%"+searchModel?.C_Name+"%"),
            new MySqlConnector.MySqlParameter("type",searchModel.C_Type),
            new MySqlConnector.MySqlParameter("orgCode",searchModel.C_OrgCode),
            new MySqlConnector.MySqlParameter("status",searchModel.C_Status),
            new MySqlConnector.MySqlParameter("Id ",searchModel.C_ID)
            };
            StringBuilder stringBuilder = new StringBuilder();
            // Type and organization are joined on each table's C_Code, not on C_ID as the device
            // tables are.
            stringBuilder.Append(@"select * from(
select c.*,d.C_Name as C_TypeName,o.C_Name as C_OrgName from TDEV_Cmd c
LEFT JOIN TBDM_CodeDetail d on (c.C_Type=d.C_Code)
LEFT JOIN TSYS_Org o on (c.C_OrgCode=o.C_Code)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                stringBuilder.Append($" and C_Status=@status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                // The name parameter is "%" + name + "%", so any command whose name contains the
                // text matches.
                stringBuilder.Append($" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Type))
            {
                stringBuilder.Append($" and C_Type=@type ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_OrgCode))
            {
                stringBuilder.Append($" and C_OrgCode=@orgCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                stringBuilder.Append($" and C_ID=@Id ");
            }
            stringBuilder.Append($" order by D_CreateOn desc ");
            var page = DbContext.Database.GetList<DevCmdViewModel>(stringBuilder.ToString(), sqlParams);
            // The count covers all matches before paging. It is 0 when the list or its first
            // element is null.
            searchModel.TotalCount = page?.First() == null ? 0 : page.ToList().Count;
            if (page.Count() == 1 && page.First() == null)//解决黑名单 分页报错的问题
            {
                page = null;
            }
            // PageIndex starts at 1, so PageIndex 1 with PageSize 10 returns rows 1 to 10. Without
            // pagination the whole list is returned.
            return Task.FromResult(searchModel.IsPagination ? page?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : page);
        }
    }
}
