/*
 * Maintains the bindings between cameras and device stores. Bindings can be deleted by camera or
 * by device store. They can also be searched with camera, device-store and camera-type details.
 * The device-store codes bound to the cameras of a given AI box can be looked up. Deletes and
 * queries all run as raw SQL through the context's database. The search writes the total match
 * count back into its search model before paging in memory.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Repository.VMC.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.VMC
{
    public class VMCDevCameraRepository : RepositoryBase<TVMC_DevCamera, string>, IVMCDevCameraRepository
    {
        public VMCDevCameraRepository(InspectionDbContext dbContext) : base(dbContext)
        {
   
        }

        /// <summary>
        /// 根据摄像机编码删除绑定
        /// </summary>
        public Task<bool> DeleteBYCameraCode(string code)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
           {
                new MySqlParameter("cameraCode",code)
           };
            string sql = @"DELETE FROM TVMC_DevCamera where C_CameraCode=@cameraCode ";
            // The affected-row count is ignored, so the method returns true whether or not any
            // binding existed.
            this.DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            return Task.FromResult(true);
        }

        /// <summary>
        /// 根据设备编码删除绑定
        /// </summary>
        public Task<bool> DeleteBYDevStoreCode(string code)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
           {
                new MySqlParameter("devStoreCode",code)
           };
            string sql = @"DELETE FROM TVMC_DevCamera where C_DevStoreCode=@devStoreCode ";
            // As with the camera delete, the method returns true regardless of how many rows were
            // removed.
            this.DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            return Task.FromResult(true);
        }

        public Task<IEnumerable<VmcDevCameraViewModel>> GetConditionAsync(VmcDevSearch searchModel)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
          {
                new MySqlParameter("status",searchModel?.C_Status),
                new MySqlParameter("cameraCode",searchModel?.C_CameraCode),
                new MySqlParameter("devStoreCode",searchModel?.C_DevStoreCode),
          };
            StringBuilder sql = new StringBuilder();

            // The camera's own status is aliased C_CameraStatus, so the C_Status filter below
            // applies to the binding row's status. The camera type value comes from the code
            // detail whose code equals the camera's type.
            sql.Append(@"select * from (
select dc.*,c.C_Name as C_CameraName,c.C_CameraNo,c.C_RunStatus,c.C_Status as C_CameraStatus,
c.C_Serial,c.C_CameraCode as Codes,c.C_Type as C_CameraType,de.C_Value as C_CameraTypeValue,
d.C_Name as C_DevStoreName,d.C_NumberCode,c.C_VideoURL 
from TVMC_DevCamera dc
left JOIN TVMC_Camera c on (dc.C_CameraCode=c.C_ID)
LEFT JOIN TDEV_DevStore d on (dc.C_DevStoreCode=d.C_ID)
LEFT JOIN TBDM_CodeDetail de on (c.C_Type=de.C_Code)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql.Append(@"  and C_Status=@status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_CameraCode))
            {
                sql.Append(" and C_CameraCode=@cameraCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sql.Append("  and C_DevStoreCode=@devStoreCode ");
            }
                // D_CreateOn here is the binding row's creation time, so the newest bindings come
                // first.
                sql.Append(" order by  D_CreateOn desc ");
            IEnumerable<VmcDevCameraViewModel> result = this.DbContext.Database.GetList<VmcDevCameraViewModel>(sql.ToString(), mySqlParameter);
            // The total is taken from all matched rows before paging. A lone null element then
            // turns the result into null, which the null-conditional paging passes straight
            // through.
            searchModel.TotalCount = (result.First() != null) ? result.ToList().Count : 0;
            if (result.Count()==1&&result.First()==null)
            {
                result = null;
            }
            return Task.FromResult(searchModel.IsPagination ? result?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }

        public Task<List<string>> GetDevStoreCodeByAIBoxId(string AiBoxId)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("aiBoxId", AiBoxId)
            };
            // The box is matched on C_AIBoxNo, not C_ID. Because the WHERE filters on the joined
            // box table, bindings whose camera has no box drop out despite the LEFT joins.
            string sql = @"select dc.* from TVMC_DevCamera dc
LEFT JOIN TAIC_DevAIBox da on (dc.C_CameraCode=da.C_CameraCode)
LEFT JOIN TAIC_AIBox ab on (da.C_AIBoxCode=ab.C_ID)
where ab.C_AIBoxNo=@aiBoxId  ";
            IEnumerable<TVMC_DevCamera> result = this.DbContext.Database.GetLists<TVMC_DevCamera>(sql, mySqlParameter);
            var lst = new List<string>();
            // With no result, an empty list is returned. When several cameras share a device
            // store, its code appears once per camera.
            if (result != null)
            {
                lst = result.Select(x => x.C_DevStoreCode).ToList();
            }
            return Task.FromResult(lst);
        }
    }
}
