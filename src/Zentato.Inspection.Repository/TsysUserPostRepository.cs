/*
 * Deletes and reads a user's post links, running each query synchronously and returning an already
 * completed task.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TsysUserPostRepository : RepositoryBase<TSYS_UserPost, Guid>, ITsysUserPostRepository
    {
        public TsysUserPostRepository(InspectionDbContext dbContext) : base(dbContext)
        { }

        public Task<int> DeleteByUserAsync(Guid userId)
        {
            var parameters = new MySqlParameter[]
            {
                new MySqlParameter("Id", userId)
            };
            // Removes every link of the user in one statement and returns the count that
            // ExecuteSqlNoQuery reports.
            var count = DbContext.Database.ExecuteSqlNoQuery(@"DELETE from TSYS_UserPost WHERE G_UserCode = @Id", parameters);
            return Task.FromResult(count);
        }

        public Task<TSYS_UserPost> GetUserPostsByUserIdAsync(Guid userId)
        {
            // Returns a single link, or null when the user has none; with no ordering, the query
            // does not fix which row comes back when the user has several.
            var result = DbContext.TSYS_UserPost.Where(n => n.G_UserCode == userId).FirstOrDefault();
            return Task.FromResult(result);
        }
    }
}
