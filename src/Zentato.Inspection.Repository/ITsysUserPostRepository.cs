/*
 * User-post repository keyed by Guid. It adds a delete of a user's posts that returns an int, and
 * a lookup that returns one TSYS_UserPost for a user.
 */
using Zentato.Inspection.Model.Entities;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITsysUserPostRepository : IRepositoryBase<TSYS_UserPost>, IRepositoryBaseById<TSYS_UserPost, Guid>
    {
        Task<int> DeleteByUserAsync(Guid userId);

        Task<TSYS_UserPost> GetUserPostsByUserIdAsync(Guid userId);
    }
}
