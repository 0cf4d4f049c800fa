/*
 * Reads and deletes the code dictionary. The tree read loads every TBDM_CodeMain row and attaches
 * its TBDM_CodeDetail rows as children. The delete removes a main code and its details in one
 * two-statement SQL batch. Both methods do their database work synchronously on the calling thread
 * and only wrap the finished result in a Task.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 代码字典Repository
    /// </summary>
    public class TbdmCodeRepository : RepositoryBase<TBDM_CodeMain, string>, ITbdmCodeRepository
    {
        public TbdmCodeRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }

        /// <summary>
        /// 获取代码字典树（主代码及其明细）
        /// </summary>
        /// <returns></returns>
        public async Task<List<TbdmCodeViewModel>> GetProvListTreeAsync()
        {
            // Loads all main codes first, then runs one detail query per main code inside the
            // loop, so n main codes cost n + 1 queries.
            var codeMain = DbContext.TBDM_CodeMain.ToList();
            var treeList = new List<TbdmCodeViewModel>();
            foreach (var item in codeMain)
            {
                var codeTree = new TbdmCodeViewModel();
                codeTree.C_Code = item.C_Code;
                codeTree.C_Name = item.C_Name;
                // Details are matched by C_MainCode equal to the main row's C_Code; a main code
                // with no details gets an empty Children list.
                codeTree.Children = DbContext.TBDM_CodeDetail.Where(i => i.C_MainCode == item.C_Code).ToList();
                treeList.Add(codeTree);
            }
            // The tree is already complete at this point; Task.Run only hands it back through a
            // thread-pool task.
            return await Task.Run(() => treeList);
        }

        /// <summary>
        /// 删除主代码及其明细
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public Task<bool> DeleteByCodeAsync(string code)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("code",code)
             };
            // Detail rows are deleted before the main row, and both statements share the single
            // code parameter.
            var sql = "DELETE FROM TBDM_CodeDetail WHERE C_MainCode = @code; DELETE FROM TBDM_CodeMain WHERE C_Code = @code";

            var result = DbContext.Database.ExecuteSqlNoQuery(sql, ps);
            // Any positive value returned by ExecuteSqlNoQuery counts as success; zero or less
            // yields false.
            if (result > 0)
                return Task.FromResult(true);
            return Task.FromResult(false);
        }
    }
}
