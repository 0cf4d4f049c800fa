using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.Tests
{
    [Collection("Db")]
    public class SysTests
    {
        private readonly DbFixture _db;

        public SysTests(DbFixture db) => _db = db;

        [Fact]
        public async Task S1_GenericCrudAndPaging()
        {
            var org = Guid.NewGuid();
            var users = Enumerable.Range(1, 3).Select(i => new TSYS_User { C_UserID = Guid.NewGuid(), C_OrgCode = org, C_Name = "u" + i, I_Sort = i }).ToList();
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                Assert.Equal(3, await repository.CreateRangeAsync(users));
                var page = await repository.GetPageAsync(u => u.C_OrgCode == org, "-I_Sort", true, 1, 2);
                Assert.Equal(3, page.Totals);
                Assert.Equal(new[] { "u3", "u2" }, page.Rows.Select(u => u.C_Name));
            }
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                var user = await repository.GetByIdAsync(users[0].C_UserID);
                user.C_Name = "changed";
                repository.Update(user);
                Assert.True(await repository.SaveAsync());
                Assert.True(await repository.DeleteAsync(users[1].C_UserID));
                Assert.False(await repository.DeleteAsync(Guid.NewGuid()));
            }
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                var left = (await repository.GetByConditionAsync(u => u.C_OrgCode == org)).OrderBy(u => u.I_Sort).ToList();
                Assert.Equal(new[] { "changed", "u3" }, left.Select(u => u.C_Name));
                Assert.False(await repository.IsExistAsync(users[1].C_UserID));
                Assert.Equal(2, await repository.RemoveRangeAsync(left));
                Assert.Empty(await repository.GetByConditionAsync(u => u.C_OrgCode == org));
            }
        }
    }
}
