/*
 * Searches camera templates joined with the creator's user name. SQL filters are added for status,
 * name and id when each is set. The total match count is stored in the search model, and the list
 * is then optionally paged in memory.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Repository.VMC.Interface;
using Microsoft.EntityFrameworkCore;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MySqlConnector;

namespace Zentato.Inspection.Repository.VMC
{
    public class VmcCameraTemplateRepository : RepositoryBase<TVMC_CameraTemplate, string>, IVmcCameraTemplateRepository
    {
        public VmcCameraTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public Task<IEnumerable<VmcCameraTemplateViewModel>> GetConditionAsync(VmcCameraTemplateSearch searchModel)
        {
            // The name is wrapped in % for a substring LIKE match. Every parameter is passed even
            // when its filter is not appended.
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
           {
                new MySqlParameter("Status",searchModel?.C_Status),
                new MySqlParameter("name",$"%{searchModel?.C_Name}%"),
                new MySqlParameter("Id ",searchModel?.C_ID),
           };
            StringBuilder sql = new StringBuilder();

            // LEFT JOIN on the creator keeps templates whose creator is not in the user table,
            // leaving C_CreateName null.
            sql.Append(@"select * from (
select c.*,u.C_Name as C_CreateName from TVMC_CameraTemplate c
LEFT JOIN TSYS_User u on (c.C_CreateBy=u.C_UserID)
) tab Where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql.Append(" and C_Status=@Status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sql.Append(" and C_Name like @name");

            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sql.Append(" and C_ID=@Id ");
            }
            // Orders by sort number first, then by newest creation time within the same sort
            // number.
            sql.Append(" order by I_Sort asc,D_CreateOn desc ");
            IEnumerable<VmcCameraTemplateViewModel> result = this.DbContext.Database.GetList<VmcCameraTemplateViewModel>(sql.ToString(), mySqlParameter);
            // The total counts all matches before paging, and is zero when the first element is
            // null.
            searchModel.TotalCount = (result.First() != null) ? result.ToList().Count : 0;
            if (result.Count() == 1 && result.First() == null)
            {
                result = null;
            }
            // A null result passes through paging unchanged. Otherwise, for example, page 2 with
            // size 20 returns rows 21 to 40.
            return Task.FromResult(searchModel.IsPagination ? result?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }
    }
}
