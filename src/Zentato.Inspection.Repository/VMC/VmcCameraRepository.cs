/*
 * Lists cameras with their template, store and type names joined in, filtered by any mix of
 * status, run status, store, organization, device, name and id. The base query is a derived table,
 * so each non-empty filter adds a bare-column " and" condition after "where 1=1". All values are
 * bound through the parameter array. After the query, the unpaged count goes into the search
 * model's TotalCount, and a single null element becomes a null result. Paging runs in memory only
 * when a list remains.
 */
using System;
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
    public class VmcCameraRepository : RepositoryBase<TVMC_Camera, string>, IVmcCameraRepository
    {
        public VmcCameraRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }

        /// <summary>
        /// 根据查询条件分页查询摄像机列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<VmcCameraViewModel>> GetConditionAsync(VmcCameraSearch searchModel)
        {
            var param = new[]
            {
                new MySqlParameter("Status",searchModel?.C_Status),
                new MySqlParameter("runStatus",searchModel?.C_RunStatus),
                new MySqlParameter("name","%"+searchModel?.C_Name+"%"),
                new MySqlParameter("storeCode",searchModel?.C_StoreCode),
                new MySqlParameter("orgCode",searchModel?.C_OrgCode),
                new MySqlParameter("devCode",searchModel?.C_DevCode),
                new MySqlParameter("Id ",searchModel?.C_ID)
            };
            StringBuilder stringBuilder = new StringBuilder();
            // The type name and value come from TBDM_CodeDetail, matched on the camera's C_Type.
            // When a join finds no match, those columns are null but the camera is still listed.
            stringBuilder.Append(@"select * from (
select c.*,t.C_Name as C_CameraTempName,s.C_Name as C_StoreName,d.C_Name as C_TypeName,d.C_Value as TypeValue
from TVMC_Camera c
LEFT JOIN TVMC_CameraTemplate t on (c.C_CameraTempCode=t.C_ID)
LEFT JOIN TPNT_Store s on (c.C_StoreCode=s.C_Code)
LEFT JOIN TBDM_CodeDetail d on (c.C_Type=d.C_Code)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                stringBuilder.Append(@" and C_Status=@Status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_RunStatus))
            {
                stringBuilder.Append(@" and C_RunStatus=@runStatus ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                stringBuilder.Append(@" and C_StoreCode=@storeCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_OrgCode))
            {
                // Keeps cameras whose store appears under the given organization in TPNT_StoreOrg;
                // when a store filter is also set, both conditions must hold.
                stringBuilder.Append(@" and C_StoreCode in (select C_StoreCode from TPNT_StoreOrg where C_OrgCode=@orgCode) ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                // Keeps only cameras linked to the given device-store id through TVMC_DevCamera.
                stringBuilder.Append(@" and C_ID in (select C_CameraCode from TVMC_DevCamera where C_DevStoreCode=@devCode) ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                // The name is a substring match because the parameter was wrapped in %.
                stringBuilder.Append(@" and C_Name like @name ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                stringBuilder.Append(@" and C_ID=@Id ");
            }
            // Lower I_Sort values come first, and ties go to the newest record.
            stringBuilder.Append(@" order by I_Sort asc,D_CreateOn desc ");
            var info = DbContext.Database.GetList<VmcCameraViewModel>(stringBuilder.ToString(), param);
            searchModel.TotalCount = info.First() != null ? info.ToList().Count : 0;
            // A single null element is replaced by null, which the caller receives as the result.
            if (info.Count() == 1 &&info.First()==null)
            {
                info = null;
            }
            // For example, PageIndex 2 with PageSize 10 returns rows 11 to 20; a null result is
            // passed through without paging.
            return Task.FromResult(searchModel.IsPagination && info != null
                ? info.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize)
                : info);
        }
    }
}
