/*
 * Queries and deletes TDEV_CmdInstruction rows, each of which pairs a command code with an
 * instruction code. The list query joins in the command and instruction names and adds a clause
 * for each search field that is not empty. It then stores the unpaged row count on the search
 * model and, when asked, cuts out one page. The two delete methods remove every pair for one
 * command or for one instruction.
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
    public class DevCmdInstructionRepository : RepositoryBase<TDEV_CmdInstruction, string>, IDevCmdInstructionRepository
    {
        public DevCmdInstructionRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 获取指令设备关系列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<DevCmdInstructionViewModel>> GetConditionAsync(DevCmdInstructionSearchModel searchModel)
        {
            // All five parameters are built up front, but each is referenced only when its clause
            // is appended. Name values are wrapped in %, so "abc" becomes "%abc%" and LIKE matches
            // any name that contains it.
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("cmdCode",searchModel.C_CmdCode),
            new MySqlConnector.MySqlParameter("cmdName","%"+searchModel?.C_CmdName+"%"),
            new MySqlConnector.MySqlParameter("instruction",searchModel.C_Instruction),
            new MySqlConnector.MySqlParameter("InstructionName","%"+searchModel?.C_InstructionName+"%"),
            new MySqlConnector.MySqlParameter("Id ",searchModel.C_ID)
            };
            StringBuilder stringBuilder = new StringBuilder();
            // The derived table exposes the joined aliases C_CmdName and C_InstructionName as
            // ordinary columns. This is what lets the LIKE filters below refer to them.
            stringBuilder.Append(@"select * from (
select t.*,c.C_Name as C_CmdName,i.C_Name as C_InstructionName from TDEV_CmdInstruction t
LEFT JOIN TDEV_Cmd c on (t.C_CmdCode=c.C_ID)
LEFT JOIN TDEV_Instruction i on (t.C_Instruction=i.C_ID)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_CmdCode))
            {
                stringBuilder.Append($" and C_CmdCode=@cmdCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_CmdName))
            {
                stringBuilder.Append($" and C_CmdName like @cmdName ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Instruction))
            {
                stringBuilder.Append($" and C_Instruction=@instruction ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_InstructionName))
            {
                stringBuilder.Append($" and C_InstructionName like @InstructionName ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                stringBuilder.Append($" and C_ID=@Id ");
            }
            stringBuilder.Append($" order by D_CreateOn desc ");
            var page = DbContext.Database.GetList<DevCmdInstructionViewModel>(stringBuilder.ToString(), sqlParams);
            // TotalCount is set from the full result before paging, so it counts every matching
            // row. A null list or a null first element gives 0.
            searchModel.TotalCount = page?.First() == null ? 0 : page.ToList().Count;
            if (page.Count() == 1 && page.First() == null)//解决黑名单 分页报错的问题
            {
                page = null;
            }
            // With pagination on, PageIndex starts at 1: PageIndex 3 with PageSize 20 skips 40
            // rows and returns rows 41 to 60. With pagination off, the full list (or null) is
            // returned.
            return Task.FromResult(searchModel.IsPagination ? page?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : page);
        }
        /// <summary>
        /// 根据指令代码删除所有对应设置
        /// </summary>
        /// <param name="cmdCode"></param>
        /// <returns></returns>
        public Task<bool> DeleteBYCmdCode(string cmdCode)
        {
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("cmdCode",cmdCode) };

            // Removes every pair for the command, however many exist; the method returns true
            // without inspecting the result.
            string sql = $@"DELETE FROM TDEV_CmdInstruction where C_CmdCode=@cmdCode ";
            DbContext.Database.ExecuteSqlNoQuery(sql, sqlParams);
            return Task.FromResult(true);
        }

        /// <summary>
        /// 根据指令删除所有对应设置
        /// </summary>
        /// <param name="Instruction"></param>
        /// <returns></returns>
        public Task<bool> DeleteBYInstruction(string Instruction)
        {
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("Instruction",Instruction) };

            // Works like the command-based delete, but is keyed on the instruction code.
            string sql = $@"DELETE FROM TDEV_CmdInstruction where C_Instruction=@Instruction ";
            DbContext.Database.ExecuteSqlNoQuery(sql, sqlParams);
            return Task.FromResult(true);
        }
    }
}
