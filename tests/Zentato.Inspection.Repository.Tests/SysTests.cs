/*
 * Integration tests for the system repositories: users, organisations, roles, privileges,
 * licences, messages and their link tables, each run against the shared database from DbFixture.
 * Every test seeds rows with fresh Guids or random codes, saves them through one context and
 * queries through another. Results therefore come from the database, and tests can share it
 * without cleanup. SysTests covers the generic repository operations and user lookups; its
 * SeedUserAsync gives each user an org and a unique mobile, ID number and licence code.
 * SysAreaTests covers the tree-shaped org and privilege data, message queries and the simple link
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System.Globalization;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository.SYS;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// Shares the "Db" collection with the other test classes, which runs them one after another
    /// over the same DbFixture.
    /// </summary>
    [Collection("Db")]
    public class SysTests
    {
        private readonly DbFixture _db;

        public SysTests(DbFixture db) => _db = db;

        /// <summary>
        /// CreateRangeAsync reports 3 rows. GetPageAsync is given "-I_Sort", and the expected order
        /// u3, u2 shows the leading minus sorts descending. Page 1 of size 2 holds the first two
        /// rows, while Totals still counts all 3 matches.
        /// </summary>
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
            // A new context reloads the user, so Update and SaveAsync act on a freshly read
            // entity. Deleting an unknown id returns false instead of throwing.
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
                // RemoveRangeAsync reports the 2 rows it removed, after which the org has no
                // users.
                Assert.Equal(2, await repository.RemoveRangeAsync(left));
                Assert.Empty(await repository.GetByConditionAsync(u => u.C_OrgCode == org));
            }
        }

        /// <summary>
        /// And and Or combine two predicate expressions into one that the repository can still run
        /// as a query. User "c" is inactive, so "in org and active" yields a and b, while "in org
        /// and (a or c)" yields a and c.
        /// </summary>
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
                // The cast turns the first lambda into an Expression so that Or can be called on
                // it.
                var aOrC = await repository.GetByConditionAsync(inOrg.And(((System.Linq.Expressions.Expression<Func<TSYS_User, bool>>)(u => u.C_Name == "a")).Or(u => u.C_Name == "c")));
                Assert.Equal(new[] { "a", "c" }, aOrC.Select(u => u.C_Name).OrderBy(n => n));
            }
        }

        /// <summary>
        /// RepositoryWrapper exposes the user repository over the given context; both its user list
        /// and its lookup by id must see the seeded user.
        /// </summary>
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

        /// <summary>
        /// The login passes the stored password in different letter case and still expects a match,
        /// so case is not compared here. A different password gives null.
        /// </summary>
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

        /// <summary>
        /// The user's role "admin" grants only the child privilege of module "WEB". The detail
        /// joins the role names and ids, the licence type via the user's licence code, and the org
        /// type set by SeedUserAsync. The menu holds the root because it is the child's parent,
        /// with only the granted child under it; the ungranted sibling is left out.
        /// </summary>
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
                // PrivModule "WEB" selects which module's privileges form the menu.
                var login = new LoginModel { Mobile = user.C_Mobile, Password = user.C_Password, PrivModule = "WEB" };
                var detail = await repository.GetUserDetailByAsync(login);
                Assert.Equal("admin", detail.RoleNames);
                Assert.Equal(role.C_Code.ToString(), detail.RoleIds);
                Assert.Equal(typeCode, detail.LicenseTypeCode);
                Assert.Equal("PARTY_TYPE_001", detail.OrgTypeCode);
                var menu = Assert.Single(detail.RoleTypePrivS, p => p.C_Code == root);
                Assert.Equal(child, Assert.Single(menu.Children).C_Code);
                // GetUserDetail is the synchronous form and must give the same role names.
                Assert.Equal("admin", repository.GetUserDetail(login).RoleNames);
                Assert.Null(await repository.GetUserDetailByAsync(new LoginModel { Mobile = user.C_Mobile, Password = "wrong" }));
            }
            // 两个角色都授予的五级权限只出现一次
            var two = await SeedUserAsync();
            // Builds five privileges chained by parent code, with codes[0] at the top and codes[4]
            // four levels down. Each of the second user's two roles grants codes[4].
            var codes = Enumerable.Range(0, 5).Select(i => "P" + Guid.NewGuid().ToString("N")).ToArray();
            _db.Seed(codes.Select((c, i) => (object)new TSYS_Priv { C_Code = c, C_ParentCode = i == 0 ? null : codes[i - 1], C_Status = "1", I_Sort = i })
                .Concat(new[] { Guid.NewGuid(), Guid.NewGuid() }.SelectMany(r => new object[] { new TSYS_Role { C_Code = r, C_Status = "1" },
                    new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = two.C_UserID, C_RoleCode = r }, new TSYS_RolePriv { C_ID = Guid.NewGuid(), C_RoleCode = r, C_PrivilegeCode = codes[4] } })).ToArray());
            using (var context = _db.NewContext())
            {
                var tree = (await new TsysUserRepository(context).GetUserDetailByAsync(new LoginModel { Mobile = two.C_Mobile, Password = two.C_Password })).RoleTypePrivS;
                // Walks four levels down from codes[0], always through the first child, and
                // expects codes[4] alone at the bottom.
                Assert.Equal(codes[4], Assert.Single(tree.Single(p => p.C_Code == codes[0]).Children[0].Children[0].Children[0].Children).C_Code);
            }
        }

        /// <summary>
        /// A new mobile and ID number pass without an exception. A mobile or ID number already used
        /// by the seeded user throws exactly System.Exception, since Assert.Throws checks the exact
        /// type.
        /// </summary>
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

        /// <summary>
        /// Finds users by id, by open id, by store and by record item. The store lookup goes
        /// through the store's link to the user's org. The record item lookup goes from record item
        /// to record, record to spot, spot to store, and store to org. Searching by one role
        /// returns its only holder.
        /// </summary>
        [Fact]
        public async Task S7_FindUsers()
        {
            var user = await SeedUserAsync();
            await SeedUserAsync(); // a second user without WeChat id must not match a lookup by id
            var wechat = await SeedUserAsync(u => u.C_WechatID = "wx" + Guid.NewGuid().ToString("N"));
            var store = "S" + Guid.NewGuid().ToString("N");
            var (role, role2) = (Guid.NewGuid(), Guid.NewGuid());
            var record = Guid.NewGuid();
            var item = new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = record.ToString() };
            // The spot ties the record to the store, and the store is linked to the first user's
            // org; this is the chain the record-item lookup is expected to resolve.
            var spot = Guid.NewGuid();
            using (var context = _db.NewContext())
            {
                context.Add(new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_StoreCode = store, C_OrgCode = user.C_OrgCode });
                context.Add(new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user.C_UserID, C_RoleCode = role });
                context.Add(new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user.C_UserID, C_RoleCode = role2 });
                context.Add(new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = wechat.C_UserID, C_RoleCode = role2 });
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
                // 同时拥有两个所问角色的用户只列一次
                byRole = await repository.GetUserDetailByRole(new TsysUserByRoleSearchModel { Roles = new List<Guid> { role, role2 } });
                Assert.Equal(new[] { user.C_UserID, wechat.C_UserID }.OrderBy(g => g), byRole.Select(u => u.C_UserID).OrderBy(g => g));
            }
        }

        /// <summary>
        /// Seeds two users in one org with sort 1 and 2. A page of size 1 gives the first user by
        /// I_Sort while Totals counts 2. The row carries the org name "org" and both roles of the
        /// first user.
        /// </summary>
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
                // Filtering by G_UserId returns the second user, whose Roles list is empty rather
                // than null. An org with no users gives null instead of an empty page.
                var all = await repository.GetByNameAsync(new TsysUserSearchByNameModel { G_OrganizeCode = org, G_UserId = second.C_UserID });
                Assert.Empty(Assert.Single(all.Rows).Roles);
                Assert.Null(await repository.GetByNameAsync(new TsysUserSearchByNameModel { G_OrganizeCode = Guid.NewGuid() }));
            }
        }

        /// <summary>
        /// A failed raw SQL call on a context must leave that same context usable for the next
        /// query.
        /// </summary>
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
            // Each unique field gets its own Guid, so seeded users never clash on mobile, ID
            // number or licence code.
            var user = new TSYS_User
            {
                C_UserID = Guid.NewGuid(), C_OrgCode = Guid.NewGuid(), C_Name = "user", C_Status = "1", C_Password = "secret",
                C_Mobile = "m" + Guid.NewGuid().ToString("N"), C_IDNum = "id" + Guid.NewGuid().ToString("N"), C_LicenseCode = "L" + Guid.NewGuid().ToString("N")
            };
            // The change runs before the org check, so a caller that sets C_OrgCode gets that org
            // created or reused.
            change?.Invoke(user);
            using (var context = _db.NewContext())
            {
                // The org is added only if it is missing, since several users may be given the
                // same org code, as in S8.
                if (!context.TSYS_Org.Any(o => o.C_Code == user.C_OrgCode))
                    context.Add(new TSYS_Org { C_Code = user.C_OrgCode, C_Name = "org", C_Type = "PARTY_TYPE_001", C_Status = "1" });
                context.Add(user);
                await context.SaveChangesAsync();
            }
            return user;
        }
    }

    /// <summary>
    /// Tests for the organisation, role, privilege, licence, message and link repositories, sharing
    /// the same database fixture.
    /// </summary>
    [Collection("Db")]
    public class SysAreaTests
    {
        private readonly DbFixture _db;

        public SysAreaTests(DbFixture db) => _db = db;

        /// <summary>
        /// Returns the first 16 hex digits of a new Guid, used as a unique string key.
        /// </summary>
        private static string Code() => Guid.NewGuid().ToString("N").Substring(0, 16);

        /// <summary>
        /// Builds an org under a licence; a null parent makes it a root, and the status defaults to
        /// active ("1").
        /// </summary>
        private static TSYS_Org Org(string licenseCode, Guid? parent, string type, string status = "1") =>
            new TSYS_Org { C_Code = Guid.NewGuid(), C_LicenseCode = licenseCode, C_ParentCode = parent, C_Type = type, C_Status = status, C_Name = "org" };

        /// <summary>
        /// Builds a privilege named "priv" plus its code, so tests can check names by code.
        /// </summary>
        private static TSYS_Priv Priv(string code, string parent, int sort, string status = "1") =>
            new TSYS_Priv { C_Code = code, C_ParentCode = parent, C_Name = "priv" + code, I_Sort = sort, C_Status = status };

        /// <summary>
        /// Builds a message for a device and type with the given content, time and status; the
        /// status defaults to active.
        /// </summary>
        private static TSYS_Message Msg(string dev, string type, string content, DateTime on, string status = "1") =>
            new TSYS_Message { C_ID = Code(), C_DevStoreCode = dev, C_MsgTypeCode = type, C_Content = content, D_MsgCreateOn = on, C_Status = status };

        /// <summary>
        /// Three active owner orgs under one licence form root, child and grandchild, and a fourth,
        /// inactive root has type 003. The root's K_ID is int.MaxValue, the largest int, so
        /// GetMaxKid must return it whatever other rows hold.
        /// </summary>
        [Fact]
        public async Task S9_OrganisationTrees()
        {
            var lic = Code();
            var root = Org(lic, null, "PARTY_TYPE_001");
            var child = Org(lic, root.C_Code, "PARTY_TYPE_001");
            var grand = Org(lic, child.C_Code, "PARTY_TYPE_001");
            var off = Org(lic, null, "PARTY_TYPE_003", "0");
            root.K_ID = int.MaxValue;
            _db.Seed(root, child, grand, off);
            using var context = _db.NewContext();
            var repository = new TsysOrganizeRepository(context);
            Assert.Equal(int.MaxValue, repository.GetMaxKid());

            // For "OWNER" with status "1", only the active root is returned, marked Open, with the
            // child and grandchild nested below it. Passing child.C_Code returns the tree from the
            // child down, and a null first argument throws.
            var tree = Assert.Single(await repository.GetListTreeAsync("OWNER", lic, null, "1"));
            Assert.Equal(root.C_Code, tree.C_Code);
            Assert.True(tree.Open);
            Assert.Equal(grand.C_Code, Assert.Single(Assert.Single(tree.Children).Children).C_Code);
            var sub = Assert.Single(await repository.GetListTreeAsync("OWNER", lic, child.C_Code, "1"));
            Assert.Equal(child.C_Code, sub.C_Code);
            Assert.Equal(grand.C_Code, Assert.Single(sub.Children).C_Code);
            await Assert.ThrowsAsync<Exception>(() => repository.GetListTreeAsync(null, lic, null, null));

            // 系统许可证：忽略机构与许可证，返回所有根机构
            var all = await repository.GetListTreeAsync("SYSTEM", "SYSTEM_001", child.C_Code, null);
            Assert.Contains(all, t => t.C_Code == root.C_Code);
            Assert.Contains(all, t => t.C_Code == off.C_Code);

            // GetOrgsByAsync splits the licence's orgs by type: the 001 root goes into the owner
            // list and the 003 org into the supplier list, even though that org is inactive. The
            // platform list is empty, and "SYSTEM_001" sees the root as well.
            var orgs = await repository.GetOrgsByAsync(lic);
            Assert.Equal(root.C_Code, Assert.Single(orgs.OwnerOrgList).C_Code);
            Assert.Equal(off.C_Code, Assert.Single(orgs.SupplierOrgList).C_Code);
            Assert.Empty(orgs.PlatformOrgList);
            Assert.Contains((await repository.GetOrgsByAsync("SYSTEM_001")).OwnerOrgList, t => t.C_Code == root.C_Code);

            // A lookup by org code returns that org with its subtree.
            var byCode = Assert.Single(await repository.GetByOrganizeCodeAsync(child.C_Code));
            Assert.Equal(child.C_Code, byCode.C_Code);
            Assert.Equal(grand.C_Code, Assert.Single(byCode.Children).C_Code);
        }

        /// <summary>
        /// The org, licence and licence type are all tied to lic; role "on" is active with sort 1,
        /// and "off" is inactive with sort 2. Status "1" keeps only "on", filled in with the
        /// licence type code and name, the licence name and the org name. A null status returns
        /// both roles in sort order, and a null licence searches all licences.
        /// </summary>
        [Fact]
        public async Task S10_RolesOfLicence()
        {
            var lic = Code();
            var type = new TSYS_LicenseType { C_Code = Code(), C_Name = "type", C_Status = "1" };
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "on", C_LicenseCode = lic, C_Status = "1", I_Sort = 1 };
            _db.Seed(type, role, Org(lic, null, "PARTY_TYPE_001"),
                new TSYS_License { C_ID = Guid.NewGuid(), C_Code = lic, C_TypeCode = type.C_Code, C_Name = "licence", C_Status = "1" },
                new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "off", C_LicenseCode = lic, C_Status = "0", I_Sort = 2 });
            using var context = _db.NewContext();
            var repository = new TsysRoleRepository(context);
            var found = Assert.Single(await repository.GetBylicenseCodeAsync(lic, "1"));
            Assert.Equal(role.C_Code, found.C_Code);
            Assert.Equal(new[] { type.C_Code, "licence", "org", "type" }, new[] { found.LicenseTypeCode, found.LicenseName, found.OrgName, found.LicenseTypeName });
            Assert.Equal(new[] { "on", "off" }, (await repository.GetBylicenseCodeAsync(lic, null)).Select(r => r.C_Name));
            Assert.Contains(await repository.GetBylicenseCodeAsync(null, "1"), r => r.C_Code == role.C_Code);
            // An unknown licence yields a list holding one null entry, not an empty list.
            Assert.Null(Assert.Single(await repository.GetBylicenseCodeAsync(Code(), "1")));
        }

        /// <summary>
        /// Lists both role links of the user, then deletes them; afterwards the lookup gives a list
        /// with a single null entry.
        /// </summary>
        [Fact]
        public async Task S11_UserRoleLinks()
        {
            var user = Guid.NewGuid();
            var roles = new[] { Guid.NewGuid(), Guid.NewGuid() };
            _db.Seed(roles.Select(r => new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user, C_RoleCode = r }).ToArray());
            using var context = _db.NewContext();
            var repository = new TsysUserRoleRepository(context);
            var links = await repository.GetUserRolesByUserIdAsync(user);
            Assert.Equal(roles.OrderBy(r => r), links.Select(l => l.C_RoleCode).OrderBy(r => r));
            Assert.All(links, l => Assert.Equal(user, l.C_UserCode));
            Assert.True(await repository.DeleteByUserIdAsync(user));
            Assert.Null(Assert.Single(await repository.GetUserRolesByUserIdAsync(user)));
        }

        /// <summary>
        /// CreateRolePrivAsync only stages the links, and SaveAsync writes both; the read takes the
        /// role id as a string. After DeleteByRoleIdAsync the read returns one null entry.
        /// </summary>
        [Fact]
        public async Task S12_RolePrivLinks()
        {
            var role = Guid.NewGuid();
            using var context = _db.NewContext();
            var repository = new TsysUserRoleRepository(context);
            await repository.CreateRolePrivAsync(new TSYS_RolePriv { C_ID = Guid.NewGuid(), C_RoleCode = role, C_PrivilegeCode = "P_A" });
            await repository.CreateRolePrivAsync(new TSYS_RolePriv { C_ID = Guid.NewGuid(), C_RoleCode = role, C_PrivilegeCode = "P_B" });
            Assert.True(await repository.SaveAsync());
            var privs = await repository.GetRolePrivsByRoleIdAsync(role.ToString());
            Assert.Equal(new[] { "P_A", "P_B" }, privs.Select(p => p.C_PrivilegeCode).OrderBy(c => c));
            Assert.True(await repository.DeleteByRoleIdAsync(role));
            Assert.Null(Assert.Single(await repository.GetRolePrivsByRoleIdAsync(role.ToString())));
        }

        /// <summary>
        /// Privilege a is a root with a module code, a+"1" is its child and a+"11" its grandchild.
        /// a+"B" has an empty parent code, and a+"C" is an inactive root.
        /// </summary>
        [Fact]
        public async Task S13_PrivilegeCatalogueAndTree()
        {
            var a = Code();
            var module = new TBDM_CodeDetail { C_Code = Code(), C_Name = "模块" };
            var rootA = Priv(a, null, 1);
            rootA.C_Module = module.C_Code;
            _db.Seed(module, rootA, Priv(a + "1", a, 1), Priv(a + "11", a + "1", 1), Priv(a + "B", "", 2), Priv(a + "C", null, 3, "0"));
            using var context = _db.NewContext();
            var repository = new TsysPrivRepository(context);
            Assert.Equal("priv" + a, repository.GetPrivEntity(a).C_Name);

            // The parent argument "null" selects roots, and a+"B" is among them, so an empty
            // parent code also counts as a root; a+"C" is dropped by status. The root's module
            // name comes from the code detail named by C_Module.
            var roots = repository.GetAllPrivList("null", a, "1");
            Assert.Equal(new[] { a, a + "B" }, roots.Select(p => p.C_Code).OrderBy(c => c));
            Assert.Equal("模块", roots.Single(p => p.C_Code == a).C_ModuleName);
            // With a as the parent, only the direct child a+"1" is listed, not the grandchild.
            Assert.Equal(a + "1", Assert.Single(repository.GetAllPrivList(a, "", "1")).C_Code);

            var search = new TsysPrivSearch { C_Status = "1" };
            // In the full tree, a node with children is Open with its subtree filled in. A leaf is
            // not Open and keeps Children as null, and inactive privileges are left out.
            var tree = await repository.GetPrivTree(search);
            var withChildren = tree.Single(p => p.C_Code == a);
            Assert.True(withChildren.Open);
            Assert.Equal(a + "11", Assert.Single(Assert.Single(withChildren.Children).Children).C_Code);
            var leaf = tree.Single(p => p.C_Code == a + "B");
            Assert.False(leaf.Open);
            Assert.Null(leaf.Children);
            Assert.DoesNotContain(tree, p => p.C_Code == a + "C");

            // GetChildren fills the given bare node with its children, and fills their children in
            // turn.
            var filled = Assert.Single(repository.GetChildren(search, new List<TsysPrivTreeModel> { new TsysPrivTreeModel { C_Code = a } }));
            Assert.Equal(a + "11", Assert.Single(Assert.Single(filled.Children).Children).C_Code);
        }

        /// <summary>
        /// Two licence types are staged and saved. Privilege p has children p+"1" and p+"2", and
        /// only p+"1" is granted to type t2.
        /// </summary>
        [Fact]
        public async Task S14_LicenceTypesAndPrivileges()
        {
            var t1 = Code();
            var t2 = Code();
            var p = Code();
            using (var context = _db.NewContext())
            {
                var repository = new TsysLicenseRepository(context);
                await repository.CreateLicenseTypeAsync(new TSYS_LicenseType { C_Code = t1, C_Name = "one", C_Status = "1", I_Sort = 1 });
                await repository.CreateLicenseTypeAsync(new TSYS_LicenseType { C_Code = t2, C_Name = "two", C_Status = "1", I_Sort = 2 });
                Assert.True(await repository.SaveAsync());
            }
            _db.Seed(Priv(p, null, 1), Priv(p + "1", p, 1), Priv(p + "2", p, 2),
                new TSYS_LicenseTypePriv { C_ID = Guid.NewGuid(), C_LicenseTypeCode = t2, C_PrivilegeCode = p + "1" });
            using (var context = _db.NewContext())
            {
                var repository = new TsysLicenseRepository(context);
                // The list is expected to give t2 (sort 2) before t1 (sort 1).
                Assert.Equal(new[] { t2, t1 }, repository.GetALLLicenseType().Select(t => t.C_Code).Where(c => c == t1 || c == t2));
                // Renames t1 and sets its status to "0" through UpdateLicenseType and SaveAsync.
                // Afterwards the lookup by code still finds it, while the full list leaves it out.
                var type = repository.GetLicenseTypeByCode(t1);
                (type.C_Name, type.C_Status) = ("renamed", "0");
                repository.UpdateLicenseType(type);
                Assert.True(await repository.SaveAsync());
            }
            using (var context = _db.NewContext())
            {
                var repository = new TsysLicenseRepository(context);
                Assert.Equal("renamed", repository.GetLicenseTypeByCode(t1).C_Name);
                Assert.DoesNotContain(repository.GetALLLicenseType(), t => t.C_Code == t1);
                Assert.Equal(p + "1", Assert.Single(await repository.GetLicensePrivsByTypeIdAsync(t2)).C_PrivilegeCode);
                // The privilege tree for t2 holds the root p, brought in as the parent of the
                // granted p+"1", with only that child below it.
                var privs = await repository.GetLicensePrivByType(t2);
                Assert.Equal(t2, privs.LicenseTypeCode);
                var root = Assert.Single(privs.LicenseTypePrivS);
                Assert.Equal(p, root.C_Code);
                Assert.Equal(p + "1", Assert.Single(root.Children).C_Code);
            }
        }

        /// <summary>
        /// Links one licence to two templates and reads them back with the licence and template
        /// names. It then deletes one link by pair and the other by licence. The first licence-wide
        /// delete returns true and a repeat returns false, after which the list is null.
        /// </summary>
        [Fact]
        public async Task S15_LicenceLargeScreenTemplates()
        {
            var lic = Code();
            var templates = new[] { Code(), Code() };
            _db.Seed(new TSYS_License { C_ID = Guid.NewGuid(), C_Code = lic, C_Name = "licence" },
                new TLGS_LargeScreenTemplate { C_ID = templates[0], C_Name = "screen" }, new TLGS_LargeScreenTemplate { C_ID = templates[1], C_Name = "screen" });
            using var context = _db.NewContext();
            var repository = new LicenseLargeScreenTemplateRepository(context);
            foreach (var template in templates)
                await repository.CreateLicenseLargeScreenTemplateAsync(new TSYS_LicenseLargeScreenTemplate { C_ID = Code(), C_LicenseCode = lic, C_LargeScreenTemplateCode = template });
            Assert.True(await repository.SaveAsync());
            var list = (await repository.GetList(lic)).ToList();
            Assert.Equal(templates.OrderBy(t => t), list.Select(l => l.C_LargeScreenTemplateCode).OrderBy(t => t));
            Assert.All(list, l => Assert.Equal(("licence", "screen"), (l.C_LicenseName, l.C_LargeScreenTemplateName)));
            Assert.True(await repository.DeleteLicenseLargeScreenTemplateAsync(lic, templates[0]));
            Assert.True(await repository.DeleteByLicenseCodeAsync(lic));
            Assert.False(await repository.DeleteByLicenseCodeAsync(lic));
            Assert.Null(await repository.GetList(lic));
        }

        /// <summary>
        /// Links a role to two handhelds and reads each link back with the role and handheld
        /// fields. After one link is deleted by pair and the rest by role, a repeat delete returns
        /// false and the list holds one null entry.
        /// </summary>
        [Fact]
        public async Task S16_RoleHandhelds()
        {
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "role" };
            var hands = new[] { Guid.NewGuid(), Guid.NewGuid() };
            _db.Seed(role, new TDEV_Hand { C_ID = hands[0], C_Name = "hand", C_HandNo = "no", C_MachineCode = "mc", C_Marker = "mk" },
                new TDEV_Hand { C_ID = hands[1], C_Name = "hand", C_HandNo = "no", C_MachineCode = "mc", C_Marker = "mk" });
            using var context = _db.NewContext();
            var repository = new sysRoleHandRepository(context);
            foreach (var hand in hands)
                await repository.CreateRoleHandAsync(new TSYS_RoleHand { C_ID = Guid.NewGuid(), C_RoleCode = role.C_Code, C_HandCode = hand });
            Assert.True(await repository.SaveAsync());
            var list = (await repository.GetList(role.C_Code)).ToList();
            Assert.Equal(hands.OrderBy(h => h), list.Select(l => l.C_HandCode).OrderBy(h => h));
            Assert.All(list, l => Assert.Equal("role hand no mc mk", string.Join(" ", l.C_RoleName, l.C_HandName, l.C_HandNo, l.C_MachineCode, l.C_Marker)));
            Assert.True(await repository.DeleteRoleHandAsync(role.C_Code, hands[0]));
            Assert.True(await repository.DeleteByRoleIdAsync(role.C_Code));
            Assert.False(await repository.DeleteByRoleIdAsync(role.C_Code));
            Assert.Null(Assert.Single(await repository.GetList(role.C_Code)));
        }

        /// <summary>
        /// Seeds three active messages a day apart and one inactive message. m[2] has a file of
        /// type FILE_TYP_004, and m[0] has a push result to pushTo.
        /// </summary>
        [Fact]
        public async Task S17_MessagesPagedFilteredAndStatus()
        {
            var dev = new TDEV_DevStore { C_ID = Code(), C_StoreCode = Code(), C_Name = "dev", C_Url = "url" };
            var type = new TBDM_CodeDetail { C_Code = Code(), C_Name = "alarm" };
            var day = new DateTime(2026, 1, 1, 9, 0, 0);
            var m = Enumerable.Range(0, 3).Select(i => Msg(dev.C_ID, type.C_Code, "text" + i, day.AddDays(i))).ToArray();
            var pushTo = Code();
            _db.Seed(dev, type, m[0], m[1], m[2], Msg(dev.C_ID, type.C_Code, "gone", day, "0"),
                new TSYS_MessageFile { C_ID = Code(), C_MessageCode = m[2].C_ID, C_Type = "FILE_TYP_004", C_Status = "1" },
                new TMTN_PushMsgResult { C_ID = Code(), C_MessageCode = m[0].C_ID, C_PushMsgToCode = pushTo, C_Status = "1" });
            using var context = _db.NewContext();
            var repository = new TsysMessageRepository(context);
            var search = new TsysMessageSearchModel { C_DevCode = dev.C_ID, IsPagination = true, PageIndex = 1, PageSize = 2 };
            // Pages run newest first: page 1 of size 2 holds m[2] then m[1], and page 2 holds
            // m[0]. TotalCount is 3, so the inactive message is not counted. The first row expects
            // IsVideo 1, along with the store code, device name, URL and message type name from
            // the joined rows.
            var page = (await repository.GetList(search)).ToList();
            Assert.Equal(3, search.TotalCount);
            Assert.Equal(new[] { m[2].C_ID, m[1].C_ID }, page.Select(x => x.C_ID));
            Assert.Equal((1L, dev.C_StoreCode, "dev", "url", "alarm"), (page[0].IsVideo, page[0].C_StoreCode, page[0].C_DevName, page[0].C_Url, page[0].C_MsgTypeName));
            search.PageIndex = 2;
            Assert.Equal(m[0].C_ID, Assert.Single(await repository.GetList(search)).C_ID);

            // After UpdateMsgStatus sets m[0] to 1, a MsgStatus filter of 1 finds only m[0].
            Assert.True(await repository.UpdateMsgStatus(m[0].C_ID, 1));
            Assert.Equal(m[0].C_ID, Assert.Single(await repository.GetList(new TsysMessageSearchModel { C_DevCode = dev.C_ID, MsgStatus = new List<int> { 1 } })).C_ID);
            Assert.Equal(m[0].C_ID, Assert.Single(await repository.GetList(new TsysMessageSearchModel { C_StoreCode = dev.C_StoreCode, C_PushMsgToCode = pushTo })).C_ID);
            // BeginTime and EndTime both equal m[1]'s timestamp, and m[1] is expected, so a range
            // of a single instant still includes it; the content "text" matches part of each
            // message's content.
            var filtered = new TsysMessageSearchModel { C_StoreCode = dev.C_StoreCode, MsgTypeList = new List<string> { type.C_Code }, C_Content = "text", BeginTime = day.AddDays(1), EndTime = day.AddDays(1) };
            Assert.Equal(m[1].C_ID, Assert.Single(await repository.GetList(filtered)).C_ID);
            var none = new TsysMessageSearchModel { C_DevCode = Code() };
            // A device with no messages gives an empty list and sets TotalCount to 0.
            Assert.Empty(await repository.GetList(none));
            Assert.Equal(0, none.TotalCount);
        }

        [Fact]
        public async Task S18_DeviceRunTimeFromOnOffMessages()
        {
            // Sets the current thread's culture to invariant, so formatting and parsing of date
            // text on this thread don't depend on machine settings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var dev = Code();
            var day = new DateTime(2026, 1, 2);
            // A local function that builds a device message. Its JSON content holds the event text
            // and its time as "yyyy-MM-dd HH:mm:ss", and D_MsgCreateOn gets the same time. It
            // captures the variable dev, so it uses whatever device code dev holds when called.
            TSYS_Message Event(string msg, int hour, int minute) =>
                Msg(dev, "MSG_TYPE_011", "{\"Msg\":\"" + msg + "\",\"CreateOn\":\"" + day.AddHours(hour).AddMinutes(minute).ToString("yyyy-MM-dd HH:mm:ss") + "\"}", day.AddHours(hour).AddMinutes(minute));
            // Events fall at 6:00, 8:00, 10:30, 12:00 and 13:15. With BeginTime at 7:00 the 6:00
            // start is outside the range, so the first start is 8:00.
            _db.Seed(Event("开启", 6, 0), Event("开启", 8, 0), Event("关闭", 10, 30), Event("开启", 12, 0), Event("关闭", 13, 15));
            using var context = _db.NewContext();
            var count = await new TsysMessageRepository(context).GetMsgDevRunTimeAsync(new TsysMessageSearchModel { C_DevCode = dev, BeginTime = day.AddHours(7) });
            // The durations read as days.hours.minutes; for example, 3 hours 45 minutes is
            // "0.3.45".
            Assert.Equal(("2026-01-02 08:00:00", "2026-01-02 13:15:00"), (count.FiratOnDate, count.LastOffDate));
            // 运行：最后一次 1:15，合计 2:30 + 1:15；停机：10:30 至 12:00
            Assert.Equal(("0.1.15", "0.3.45"), (count.nowTime, count.TotalTime));
            Assert.Equal(("0.1.30", "0.1.30"), (count.nowSpotTime, count.TotalSpotTime));
            // 连续两次关闭：同一段开机时间只算一次
            dev = Code();
            _db.Seed(Event("开启", 7, 0), Event("关闭", 9, 0), Event("关闭", 10, 0));
            count = await new TsysMessageRepository(context).GetMsgDevRunTimeAsync(new TsysMessageSearchModel { C_DevCode = dev, BeginTime = day });
            // The run from 7:00 to 9:00 gives 2 hours, both for the last run and in total; the
            // 10:00 stop adds nothing.
            Assert.Equal(("0.2.0", "0.2.0"), (count.nowTime, count.TotalTime));
        }

        /// <summary>
        /// Seeds four files of one message on consecutive days, the last one inactive. Page 1 of
        /// size 2 lists newest first, files[2] then files[1], and TotalCount counts the 3 active
        /// files.
        /// </summary>
        [Fact]
        public async Task S19_MessageAttachments()
        {
            var message = Code();
            var day = new DateTime(2026, 1, 1);
            var files = Enumerable.Range(0, 4).Select(i => new TSYS_MessageFile { C_ID = Code(), C_MessageCode = message, C_Status = i < 3 ? "1" : "0", D_CreateOn = day.AddDays(i) }).ToArray();
            _db.Seed(files);
            using var context = _db.NewContext();
            var repository = new TsysMessageFileRepository(context);
            var search = new TsysMessageFileSearchModel { C_MessageCode = message, IsPagination = true, PageIndex = 1, PageSize = 2 };
            Assert.Equal(new[] { files[2].C_ID, files[1].C_ID }, (await repository.GetList(search)).Select(f => f.C_ID));
            Assert.Equal(3, search.TotalCount);
            // Deleting a list of ids removes only those files, leaving files[0]. A null list then
            // deletes by message code alone, after which nothing is returned, even when asking for
            // status "0".
            Assert.True(await repository.DeleteMultitByID(new List<string> { files[1].C_ID, files[2].C_ID }, message));
            Assert.Equal(files[0].C_ID, Assert.Single(await repository.GetList(new TsysMessageFileSearchModel { C_MessageCode = message })).C_ID);
            Assert.True(await repository.DeleteMultitByID(null, message));
            var gone = new TsysMessageFileSearchModel { C_MessageCode = message, C_Status = "0" };
            Assert.Empty(await repository.GetList(gone));
            Assert.Equal(0, gone.TotalCount);
        }

        /// <summary>
        /// GetUserPostsByUserIdAsync returns one post rather than a list. DeleteByUserAsync reports
        /// how many rows it removed, 2 here, after which the lookup gives null.
        /// </summary>
        [Fact]
        public async Task S20_UserPosts()
        {
            var user = Guid.NewGuid();
            _db.Seed(new TSYS_UserPost { C_ID = Guid.NewGuid(), G_UserCode = user }, new TSYS_UserPost { C_ID = Guid.NewGuid(), G_UserCode = user });
            using var context = _db.NewContext();
            var repository = new TsysUserPostRepository(context);
            Assert.Equal(user, (await repository.GetUserPostsByUserIdAsync(user)).G_UserCode);
            Assert.Equal(2, await repository.DeleteByUserAsync(user));
            Assert.Null(await repository.GetUserPostsByUserIdAsync(user));
        }

        /// <summary>
        /// Runs DbFixture.CrudAsync for four repositories; the login entity is keyed by a string
        /// code and the others by Guids.
        /// </summary>
        [Fact]
        public async Task S21_CrudOfPostsLoginsVersionsLicenceTypePrivs()
        {
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            var login = Code();
            await _db.CrudAsync(c => new TsysPostRepository(c), new TSYS_Post { C_ID = ids[0] }, ids[0]);
            await _db.CrudAsync(c => new sysLoginRepository(c), new TSYS_Login { C_ID = login }, login);
            await _db.CrudAsync(c => new TsysVersionRepository(c), new TSYS_Version { C_ID = ids[1] }, ids[1]);
            await _db.CrudAsync(c => new TsysLicenseTypePrivRepository(c), new TSYS_LicenseTypePriv { C_ID = ids[2], C_LicenseTypeCode = "T", C_PrivilegeCode = "P" }, ids[2]);
        }
    }
}
