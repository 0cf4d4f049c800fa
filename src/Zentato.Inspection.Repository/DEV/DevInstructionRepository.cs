/*
 * Reads TDEV_Instruction rows through two queries. GetConditionAsync lists instructions with their
 * protocol and box names. For one given command code it also adds that command's link and
 * execution order, filters on each search field that is not empty, and can page the result.
 * GetInstructionByCmdCode returns the instructions linked to one command as a plain list in
 * execution order. Both queries record the row count on the search model.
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
    public class DevInstructionRepository : RepositoryBase<TDEV_Instruction, string>, IDevInstructionRepository
    {
        public DevInstructionRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 获取设备指令列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevInstructionViewModel>> GetConditionAsync(DevInstructionSearchModel searchModel)
        {
            // The cmdCode parameter is used twice: once inside the join condition, and again in
            // the outer filter when CmdCode is set.
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("name","%"+searchModel?.C_Name+"%"),
            new MySqlConnector.MySqlParameter("protocol",searchModel.C_Protocol),
            new MySqlConnector.MySqlParameter("boxCode",searchModel.C_BoxCode),
            new MySqlConnector.MySqlParameter("status",searchModel.C_Status),
            new MySqlConnector.MySqlParameter("Id ",searchModel.C_ID),
            new MySqlConnector.MySqlParameter("cmdCode",searchModel.CmdCode)
            };
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(@"select * from(
select t.*,d.C_Name as C_ProtocolName,b.C_Name as C_BoxName,cI.C_CmdCode,cI.I_ExeOrder from TDEV_Instruction t
LEFT JOIN TBDM_CodeDetail d on (t.C_Protocol=d.C_Code)
LEFT JOIN TDEV_Box b on (t.C_BoxCode=b.C_ID)
LEFT JOIN TDEV_CmdInstruction cI on (cI.C_Instruction=t.C_ID AND cI.C_CmdCode = @cmdCode)
)tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                stringBuilder.Append($" and C_Status=@status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                stringBuilder.Append($" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Protocol))
            {
                stringBuilder.Append($" and C_Protocol=@protocol ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode))
            {
                stringBuilder.Append($" and C_BoxCode=@boxCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                stringBuilder.Append($" and C_ID=@Id ");
            }
            if (!string.IsNullOrEmpty(searchModel.CmdCode))
            {
                // Filtering on the joined C_CmdCode narrows the list to instructions linked to the
                // given command. Without this filter, all instructions are returned.
                stringBuilder.Append($" and C_CmdCode=@cmdCode ");
            }
            stringBuilder.Append($" order by D_CreateOn desc ");
            var page = DbContext.Database.GetList<DevInstructionViewModel>(stringBuilder.ToString(), sqlParams);
            // The count is taken over the whole result before paging; a null list or a null first
            // element gives 0.
            searchModel.TotalCount = page?.First() == null ? 0 : page.ToList().Count;
            if (page.Count() == 1 && page.First() == null)//解决黑名单 分页报错的问题
            {
                page = null;
            }
            // PageIndex starts at 1: PageIndex 2 with PageSize 10 skips 10 rows and returns rows
            // 11 to 20.
            return Task.FromResult(searchModel.IsPagination ? page?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : page);
        }

        /// <summary>
        /// 根据指令代码获取包含的指令
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<List<DevInstructionInfo>> GetInstructionByCmdCode(DevInstructionSearchModel searchModel)
        {
            var sqlParams = new[] {
            new MySqlConnector.MySqlParameter("cmdCode",searchModel.CmdCode)
            };
            StringBuilder stringBuilder = new StringBuilder();
            // The query starts from the link table, so only instructions paired with the command
            // are read. A link whose instruction row is missing has a NULL C_Status, and the
            // status test drops it, since that test keeps only rows whose C_Status is '1'.
            stringBuilder.Append(@"select * from (
select cI.C_CmdCode,cI.I_ExeOrder,I.*
from TDEV_CmdInstruction cI
LEFT JOIN TDEV_Instruction I on (cI.C_Instruction=I.C_ID)
) tab 
where C_Status='1' 
and C_CmdCode=@cmdCode
order by I_ExeOrder asc");
            var page = DbContext.Database.GetList<DevInstructionInfo>(stringBuilder.ToString(), sqlParams);
            searchModel.TotalCount = page?.First() == null ? 0 : page.ToList().Count;
            if (page.Count() == 1 && page.First() == null)//解决黑名单 分页报错的问题
            {
                page = null;
            }
            // No paging applies here. The caller gets a List, or null when the query produced null
            // or a single null element.
            return Task.FromResult(page != null ? page.ToList() : null);
        }
    }
}
