/*
 * Repository contract for TSYS_RoleHand link rows keyed by Guid. It adds creation, a list query
 * per role, and deletes either for all of a role's links or for one role–hand pair.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface IsysRoleHandRepository : IRepositoryBase<TSYS_RoleHand>, IRepositoryBaseById<TSYS_RoleHand, Guid>
    {
        /// <summary>
        /// Returns a plain Task, so no success flag reaches the caller.
        /// </summary>
        Task CreateRoleHandAsync(TSYS_RoleHand entity);

        /// <summary>
        /// Clears every link of the role in one call.
        /// </summary>
        Task<bool> DeleteByRoleIdAsync(Guid roleId);

        /// <summary>
        /// Removes only the single link matching both Guids.
        /// </summary>
        Task<bool> DeleteRoleHandAsync(Guid roleId, Guid handCode);

        Task<IEnumerable<TSYSRoleHandModel>> GetList(Guid roleId);
    }
}
