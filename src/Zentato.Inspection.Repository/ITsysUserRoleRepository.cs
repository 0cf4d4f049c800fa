/*
 * User-role repository keyed by Guid that also handles role-privilege rows. It deletes by user or
 * by role, lists a user's roles, adds a TSYS_RolePriv and lists a role's privileges.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITsysUserRoleRepository : IRepositoryBase<TSYS_UserRole>, IRepositoryBaseById<TSYS_UserRole, Guid>
    {
        Task<bool> DeleteByUserIdAsync(Guid userId);

        Task<IEnumerable<TsysUserRoleViewModel>> GetUserRolesByUserIdAsync(Guid userId);

        Task<bool> DeleteByRoleIdAsync(Guid roleId);

        Task CreateRolePrivAsync(TSYS_RolePriv entity);

        /// <summary>
        /// Takes the role id as a string, while DeleteByRoleIdAsync takes a Guid.
        /// </summary>
        Task<IEnumerable<TsysRolePrivViewModel>> GetRolePrivsByRoleIdAsync(string roleId);
    }
}
