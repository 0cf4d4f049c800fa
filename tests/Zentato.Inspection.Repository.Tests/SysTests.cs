using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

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

        [Fact]
        public async Task S2_ComposedConditions()
        {
            var org = Guid.NewGuid();
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                await repository.CreateRangeAsync(new[] { "a", "b", "c" }.Select(n => new TSYS_User { C_UserID = Guid.NewGuid(), C_OrgCode = org, C_Name = n, C_Status = n == "c" ? "0" : "1" }));
                System.Linq.Expressions.Expression<Func<TSYS_User, bool>> inOrg = u => u.C_OrgCode == org;
                var active = await repository.GetByConditionAsync(inOrg.And(u => u.C_Status == "1"));
                Assert.Equal(new[] { "a", "b" }, active.Select(u => u.C_Name).OrderBy(n => n));
                var aOrC = await repository.GetByConditionAsync(inOrg.And(((System.Linq.Expressions.Expression<Func<TSYS_User, bool>>)(u => u.C_Name == "a")).Or(u => u.C_Name == "c")));
                Assert.Equal(new[] { "a", "c" }, aOrC.Select(u => u.C_Name).OrderBy(n => n));
            }
        }

        [Fact]
        public async Task S3_RepositoryHubServesUsers()
        {
            var user = await SeedUserAsync();
            using (var context = _db.NewContext())
            {
                var wrapper = new RepositoryWrapper(context);
                Assert.Contains(wrapper.TsysUserRepository.GetUserList(), u => u.C_UserID == user.C_UserID);
                Assert.NotNull(await wrapper.TsysUserRepository.GetByIdAsync(user.C_UserID));
            }
        }

        [Fact]
        public async Task S4_LoginChecksMobileAndPassword()
        {
            var user = await SeedUserAsync();
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                var found = await repository.LoginByAsync(new LoginModel { Mobile = user.C_Mobile, Password = "SECRET" });
                Assert.Equal(user.C_UserID, found.C_UserID);
                Assert.Null(await repository.LoginByAsync(new LoginModel { Mobile = user.C_Mobile, Password = "wrong" }));
            }
        }

        [Fact]
        public async Task S5_UserDetailWithRolesLicenceAndMenuTree()
        {
            var user = await SeedUserAsync();
            var typeCode = "LT" + Guid.NewGuid().ToString("N");
            var root = "P" + Guid.NewGuid().ToString("N");
            var child = "P" + Guid.NewGuid().ToString("N");
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "admin", C_Status = "1" };
            using (var context = _db.NewContext())
            {
                context.Add(new TSYS_LicenseType { C_Code = typeCode, C_Name = "type" });
                context.Add(new TSYS_License { C_ID = Guid.NewGuid(), C_Code = user.C_LicenseCode, C_TypeCode = typeCode });
                context.Add(role);
                context.Add(new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user.C_UserID, C_RoleCode = role.C_Code });
                context.Add(new TSYS_Priv { C_Code = root, C_Name = "root", C_Module = "WEB", C_Status = "1", I_Sort = 1 });
                context.Add(new TSYS_Priv { C_Code = child, C_ParentCode = root, C_Name = "child", C_Module = "WEB", C_Status = "1", I_Sort = 2 });
                context.Add(new TSYS_Priv { C_Code = "P" + Guid.NewGuid().ToString("N"), C_ParentCode = root, C_Name = "not granted", C_Status = "1", I_Sort = 3 });
                context.Add(new TSYS_RolePriv { C_ID = Guid.NewGuid(), C_RoleCode = role.C_Code, C_PrivilegeCode = child });
                await context.SaveChangesAsync();
            }
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                var login = new LoginModel { Mobile = user.C_Mobile, Password = user.C_Password, PrivModule = "WEB" };
                var detail = await repository.GetUserDetailByAsync(login);
                Assert.Equal("admin", detail.RoleNames);
                Assert.Equal(role.C_Code.ToString(), detail.RoleIds);
                Assert.Equal(typeCode, detail.LicenseTypeCode);
                Assert.Equal("PARTY_TYPE_001", detail.OrgTypeCode);
                var menu = Assert.Single(detail.RoleTypePrivS, p => p.C_Code == root);
                Assert.Equal(child, Assert.Single(menu.Children).C_Code);
                Assert.Equal("admin", repository.GetUserDetail(login).RoleNames);
                Assert.Null(await repository.GetUserDetailByAsync(new LoginModel { Mobile = user.C_Mobile, Password = "wrong" }));
            }
        }

        [Fact]
        public async Task S6_CheckUserRefusesDuplicates()
        {
            var user = await SeedUserAsync();
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                repository.CheckUser(new TsysUserCreateViewModel { C_Mobile = "m" + Guid.NewGuid().ToString("N"), C_IDNum = "id" + Guid.NewGuid().ToString("N") });
                Assert.Throws<Exception>(() => repository.CheckUser(new TsysUserCreateViewModel { C_Mobile = user.C_Mobile }));
                Assert.Throws<Exception>(() => repository.CheckUser(new TsysUserCreateViewModel { C_Mobile = "new", C_IDNum = user.C_IDNum }));
            }
        }

        [Fact]
        public async Task S7_FindUsers()
        {
            var user = await SeedUserAsync();
            await SeedUserAsync(); // a second user without WeChat id must not match a lookup by id
            var wechat = await SeedUserAsync(u => u.C_WechatID = "wx" + Guid.NewGuid().ToString("N"));
            var store = "S" + Guid.NewGuid().ToString("N");
            var role = Guid.NewGuid();
            var record = Guid.NewGuid();
            var item = new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = record.ToString() };
            var spot = Guid.NewGuid();
            using (var context = _db.NewContext())
            {
                context.Add(new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_StoreCode = store, C_OrgCode = user.C_OrgCode });
                context.Add(new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user.C_UserID, C_RoleCode = role });
                context.Add(new TISP_Spot { C_Code = spot, C_StoreCode = store });
                context.Add(new TISP_Record { C_ID = record, C_SpotCode = spot });
                context.Add(item);
                await context.SaveChangesAsync();
            }
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                Assert.Equal(user.C_UserID, repository.GetUser(new TsysUserSearchModel { C_UserID = user.C_UserID }).C_UserID);
                Assert.Equal(wechat.C_UserID, repository.GetUser(new TsysUserSearchModel { WxOpenId = wechat.C_WechatID }).C_UserID);
                Assert.Equal(user.C_UserID, Assert.Single(await repository.GetByStoreCodeAsync(store)).C_UserID);
                Assert.Equal(user.C_UserID, Assert.Single(await repository.GetByRecordItemCodeAsync(item.C_ID.ToString())).C_UserID);
                var byRole = await repository.GetUserDetailByRole(new TsysUserByRoleSearchModel { Roles = new List<Guid> { role } });
                Assert.Equal(user.C_UserID, Assert.Single(byRole).C_UserID);
            }
        }

        [Fact]
        public async Task S8_PagedUserListWithOrgAndRoles()
        {
            var org = Guid.NewGuid();
            var first = await SeedUserAsync(u => { u.C_OrgCode = org; u.I_Sort = 1; });
            var second = await SeedUserAsync(u => { u.C_OrgCode = org; u.I_Sort = 2; });
            var roles = new[] { new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "r1", C_Status = "1" }, new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "r2", C_Status = "1" } };
            using (var context = _db.NewContext())
            {
                context.AddRange(roles);
                context.AddRange(roles.Select(r => new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = first.C_UserID, C_RoleCode = r.C_Code }));
                await context.SaveChangesAsync();
            }
            using (var context = _db.NewContext())
            {
                var repository = new TsysUserRepository(context);
                var page = await repository.GetByNameAsync(new TsysUserSearchByNameModel { G_OrganizeCode = org, IsPagination = true, PageIndex = 1, PageSize = 1 });
                Assert.Equal(2, page.Totals);
                var row = Assert.Single(page.Rows);
                Assert.Equal(first.C_UserID, row.C_UserID);
                Assert.Equal("org", row.OrgName);
                Assert.Equal(new[] { "r1", "r2" }, row.Roles.Select(r => r.RoleName).OrderBy(n => n));
                var all = await repository.GetByNameAsync(new TsysUserSearchByNameModel { G_OrganizeCode = org, G_UserId = second.C_UserID });
                Assert.Empty(Assert.Single(all.Rows).Roles);
                Assert.Null(await repository.GetByNameAsync(new TsysUserSearchByNameModel { G_OrganizeCode = Guid.NewGuid() }));
            }
        }

        [Fact]
        public async Task RawQueryWorksAfterAFailedOne()
        {
            var user = await SeedUserAsync();
            using (var context = _db.NewContext())
            {
                Assert.ThrowsAny<Exception>(() => context.Database.SqlQuery("SELECT * FROM NO_SUCH_TABLE"));
                var repository = new TsysUserRepository(context);
                Assert.Equal(user.C_UserID, repository.GetUserDetail(new LoginModel { Mobile = user.C_Mobile, Password = user.C_Password }).C_UserID);
            }
        }

        /// <summary>
        /// An active user in an active org of its own, with a unique mobile, ID number and licence code.
        /// </summary>
        private async Task<TSYS_User> SeedUserAsync(Action<TSYS_User> change = null)
        {
            var user = new TSYS_User
            {
                C_UserID = Guid.NewGuid(), C_OrgCode = Guid.NewGuid(), C_Name = "user", C_Status = "1", C_Password = "secret",
                C_Mobile = "m" + Guid.NewGuid().ToString("N"), C_IDNum = "id" + Guid.NewGuid().ToString("N"), C_LicenseCode = "L" + Guid.NewGuid().ToString("N")
            };
            change?.Invoke(user);
            using (var context = _db.NewContext())
            {
                if (!context.TSYS_Org.Any(o => o.C_Code == user.C_OrgCode))
                    context.Add(new TSYS_Org { C_Code = user.C_OrgCode, C_Name = "org", C_Type = "PARTY_TYPE_001", C_Status = "1" });
                context.Add(user);
                await context.SaveChangesAsync();
            }
            return user;
        }
    }
}
