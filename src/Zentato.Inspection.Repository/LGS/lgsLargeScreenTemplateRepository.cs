/*
 * Lists large-screen templates from TLGS_LargeScreenTemplate with their type name from
 * TBDM_CodeDetail. Each search field that is not empty adds one clause to the SQL, and the name
 * filter matches substrings. The unpaged count is written back to the search model, and a page can
 * then be taken from the list, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;

namespace Zentato.Inspection.Repository.LGS
{
    public class lgsLargeScreenTemplateRepository : RepositoryBase<TLGS_LargeScreenTemplate, string>, IlgsLargeScreenTemplateRepository
    {
        public lgsLargeScreenTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }
        /// <summary>
        /// 获取大屏模型列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<LGS_LargeScreenTemplateViewModel>> GetConditionAsync(LargeScreenTemplateSearch searchModel)
        {
            // The name value becomes "%" + name + "%", which gives "%%" when the name is null.
            // That parameter is used only when C_Name is not empty.
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("Status", searchModel?.C_Status),
            new MySqlConnector.MySqlParameter("name","%"+searchModel?.C_Name+"%"),
            new MySqlConnector.MySqlParameter("Type",searchModel?.C_Type),
            new MySqlConnector.MySqlParameter("Id ",searchModel?.C_ID),
            };
            StringBuilder stringBuilder = new StringBuilder();
            // The derived table lets the filters below use plain column names, including the
            // joined C_TypeName, and "where 1=1" lets every filter begin with " and".
            stringBuilder.Append(@"select * from (
select l.*,b.C_Name as C_TypeName
from TLGS_LargeScreenTemplate l
LEFT JOIN TBDM_CodeDetail b on (l.C_Type=b.C_Code)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                stringBuilder.Append($" and C_Status=@Status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                stringBuilder.Append($" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Type))
            {
                stringBuilder.Append($" and C_Type=@Type ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                stringBuilder.Append($" and C_ID=@Id ");
            }
            stringBuilder.Append($" order by D_CreateOn desc ");
            var page = DbContext.Database.GetList<LGS_LargeScreenTemplateViewModel>(stringBuilder.ToString(), sqlParams);
            // The count covers all matches before paging. It is 0 when the list or its first
            // element is null.
            searchModel.TotalCount = page?.First() == null ? 0 : page.ToList().Count;
            if (page.Count() == 1 && page.First() == null)//解决黑名单 分页报错的问题
            {
                page = null;
            }
            // PageIndex 2 with PageSize 15 skips 15 rows and returns rows 16 to 30. With
            // pagination off, the whole list is returned.
            return Task.FromResult(searchModel.IsPagination ? page?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : page);
        }
    }
}
