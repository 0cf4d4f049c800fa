/*
 * Reads and deletes user-role links in TSYS_UserRole, and reads, adds and deletes role privileges
 * in TSYS_RolePriv. Most methods run raw parameterised SQL synchronously and return completed
 * tasks. Adding a privilege goes through the EF set, so it is written only when the context saves.
 * A private recursive helper turns a flat privilege list into a nested tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System.Threading.Tasks;
using Zentato.Inspection.Model;
using MySqlConnector;

namespace Zentato.Inspection.Repository
{
    public class TsysUserRoleRepository : RepositoryBase<TSYS_UserRole, Guid>, ITsysUserRoleRepository
    {   

        public TsysUserRoleRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Removes every role link of the user, and returns true whether or not any row was
        /// deleted.
        /// </summary>
        public Task<bool> DeleteByUserIdAsync(Guid userId)
        {
            var sqlParams = new MySqlParameter[] {
               new MySqlParameter("userId",userId)
                };
            var sql = @"DELETE FROM TSYS_UserRole where C_UserCode = @userId";
            DbContext.Database.ExecuteSqlNoQuery(sql, sqlParams);
            return Task.FromResult(true);
        }
        /// <summary>
        /// Only the user and role codes are selected, so other view-model fields stay at their
        /// defaults.
        /// </summary>
        public Task<IEnumerable<TsysUserRoleViewModel>> GetUserRolesByUserIdAsync(Guid userId)
        {
            var sqlParams = new MySqlParameter[] {
               new MySqlParameter("userId",userId)
                };
            var sql = @"SELECT C_UserCode,C_RoleCode FROM TSYS_UserRole where C_UserCode = @userId";
            IEnumerable<TsysUserRoleViewModel> result = DbContext.Database.GetList<TsysUserRoleViewModel>(sql, sqlParams);
            return Task.FromResult(result);
        }
        /// <summary>
        /// Removes every privilege row of the role from TSYS_RolePriv, not user-role links, and
        /// returns true whatever the count.
        /// </summary>
        public Task<bool> DeleteByRoleIdAsync(Guid roleId)
        {
            var sqlParams = new MySqlParameter[] {
               new MySqlParameter("roleId",roleId)
                };
            var sql = @"DELETE FROM TSYS_RolePriv where C_RoleCode = @roleId";
            DbContext.Database.ExecuteSqlNoQuery(sql, sqlParams);
            return Task.FromResult(true);
        }
        /// <summary>
        /// AddAsync only starts tracking the entity, so the row is inserted when the context's
        /// changes are saved.
        /// </summary>
        public async Task CreateRolePrivAsync(TSYS_RolePriv entity)
        {
            await DbContext.Set<TSYS_RolePriv>().AddAsync(entity);
        }
        /// <summary>
        /// Unlike the other lookups here, the role id is taken as a string.
        /// </summary>
        public Task<IEnumerable<TsysRolePrivViewModel>> GetRolePrivsByRoleIdAsync(string roleId)
        {
            MySqlParameter[] sqlParams = new MySqlParameter[]
          {
                new MySqlParameter("roleId",roleId),
          };
            var sql = @"SELECT * FROM TSYS_RolePriv where C_RoleCode = @roleId";
            IEnumerable<TsysRolePrivViewModel> result = DbContext.Database.GetList<TsysRolePrivViewModel>(sql, sqlParams);
            return Task.FromResult(result);
        }
        /// <summary>
        /// Collects the privileges whose parent code equals guid, recursing into each one first to
        /// gather its descendants. Open is true and Children is set only when a node has children,
        /// otherwise Children is null. For example, if A is parent of B and B has no children, a
        /// call with A's code returns B with Open false and Children null. Parent links must
        /// contain no cycle, since the recursion has no depth limit.
        /// </summary>
        private List<RolePrivTree> RecursionRoleTypePriv(List<TSYS_Priv>sourceList,List<RolePrivTree>list,string guid)
        {
            foreach (var item in sourceList.Where(m => m.C_ParentCode.Equals(guid)))
            {
                var tempList = RecursionRoleTypePriv(sourceList, new List<RolePrivTree>(), item.C_Code);
                list.Add(new RolePrivTree()
                {
                    C_Code = item.C_Code,
                    C_Name=item.C_Name,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    I_Sort = item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_ImageUrl = item.C_ImageUrl,
                    C_PageUrl = item.C_PageUrl,
                    C_Module = item.C_Module,
                    Open = tempList.Count > 0 ? true : false, 
                    Children = tempList.Count > 0 ? tempList : null,
                });
                
            }
            // The list passed in is the same one returned, with the found nodes appended.
            return list;
        }
    }
}
