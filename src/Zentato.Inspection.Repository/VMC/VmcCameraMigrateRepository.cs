/*
 * Lists camera migration notices, with the names of the previous and current stores joined in,
 * filtered by an optional name and camera code. The SQL starts from a fixed base and gains one
 * condition for each non-empty filter. Afterwards the unpaged total is written to the search
 * model's TotalCount, and paging is applied in memory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Repository.VMC.Interface;

namespace Zentato.Inspection.Repository.VMC
{
    public class VmcCameraMigrateRepository : RepositoryBase<TVMC_CameraMigrate, string>, IVmcCameraMigrateRepository
    {
        public VmcCameraMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }

        /// <summary>
        /// 根据查询条件分页查询摄像机迁移通知单
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<VmcCameraMigrateViewModel>> GetConditionAsync(VmcCameraMigrateSearch searchModel)
        {
            var param = new[]
         {
               new MySqlParameter("name","%"+searchModel?.C_Name+"%"),
               new MySqlParameter("cameraCode ",searchModel?.C_CameraCode)
           };
            StringBuilder stringBuilder = new StringBuilder();
            // The join sits inside a derived table so the filters and ORDER BY can use bare column
            // names; "where 1=1" lets each optional condition start with " and".
            stringBuilder.Append(@"select * from(
select c.*,s1.C_Name as C_LastStoreName,s2.C_Name as C_CurrentStoreName
from TVMC_CameraMigrate c
LEFT JOIN TPNT_Store s1 on (c.C_LastStoreCode=s1.C_Code)
LEFT JOIN TPNT_Store s2 on (c.C_CurrentStoreCode=s2.C_Code)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                stringBuilder.Append(@" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_CameraCode))
            {
                stringBuilder.Append(@" and C_CameraCode=@cameraCode ");
            }
            stringBuilder.Append(@" order by D_CreateOn desc ");
            var info = DbContext.Database.GetList<VmcCameraMigrateViewModel>(stringBuilder.ToString(), param);
            // TotalCount counts every row before paging; a null first element gives 0.
            searchModel.TotalCount = info.First() != null ? info.ToList().Count : 0;
            // A single null element is replaced by null. That null skips paging below and is what
            // the caller receives.
            if (info.Count() == 1 && info.First() == null)
            {
                info = null;
            }
            return Task.FromResult(searchModel.IsPagination && info!=null
                ? info.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize)
                : info);
        }
    }
}
