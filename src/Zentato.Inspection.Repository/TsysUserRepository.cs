/*
 * Reads user records for the inspection system through the shared database context, mixing LINQ
 * queries on the TSYS_User set with parameterized raw MySQL run through the Database.GetList and
 * Database.SqlQuery helpers. The lookups cover duplicate checks before a user is created, login by
 * mobile and password, the users of a store's organizations or of an inspection record item, users
 * holding any of a set of roles, and a filtered search whose joined rows are regrouped per user
 * and paged in memory. The detailed login lookup also loads the privileges granted through the
 * user's roles and nests them into a menu tree shaped by the full privilege table. Every
 * Task-returning method except LoginByAsync runs synchronously and wraps its result with
 * Task.FromResult.
 */
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// The DbContext member used throughout is not declared here, so it comes from RepositoryBase,
    /// built from the context passed to the constructor.
    /// </summary>
    public class TsysUserRepository : RepositoryBase<TSYS_User, Guid>, ITsysUserRepository
    {
        /// <summary>
        /// 构造 
        /// </summary>
        /// <param name="dbContext"></param>
        public TsysUserRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 新建检查用户是否存在
        /// </summary>
        /// <param name="user"></param>
        public void CheckUser(TsysUserCreateViewModel user)
        {
            // The mobile check runs first, so a user who duplicates both values is reported for
            // the mobile number; each Any() is its own database round trip and failures surface as
            // plain Exception.
            if (DbContext.TSYS_User.Where(i => i.C_Mobile == user.C_Mobile).Any())
                throw new Exception("用户手机号已存在数据库中");
            // Stored rows with no ID number never match; a new user whose C_IDNum is null also
            // matches nothing here and passes this check.
            if (DbContext.TSYS_User.Where(i => null != i.C_IDNum && i.C_IDNum == user.C_IDNum).Any())
                throw new Exception("用户身份证号已存在数据库中");
        }

        /// <summary>
        /// SingleOrDefault throws if more than one row matches, for example when the user id
        /// matches one user and the WeChat open id another; the open id test is skipped when
        /// WxOpenId is null so it cannot match users with a null C_WechatID; the entity comes back
        /// tracked.
        /// </summary>
        public TSYS_User GetUser(TsysUserSearchModel searchModel)
        {
            return
                DbContext.Set<TSYS_User>()
                .SingleOrDefault(user =>
                    user.C_UserID == searchModel.C_UserID
                    || (searchModel.WxOpenId != null && user.C_WechatID == searchModel.WxOpenId)
                );
        }

        public List<TSYS_User> GetUserList()
        {
            // AsNoTracking means these entities are not change-tracked, so edits to them are not
            // written by SaveChanges; only rows whose C_Status is "1" are returned.
            return DbContext.Set<TSYS_User>().AsNoTracking().Where(x => x.C_Status == "1").ToList();
        }

        /// <summary>
        /// 根据登录名和密码查询用户
        /// </summary>
        /// <param name="loginModel"></param>
        public async Task<TSYS_User> LoginByAsync(LoginModel loginModel)
        {
            // The supplied password is lowercased before comparing, so a match needs the stored
            // value in lowercase form, and a null password throws before the query runs; with
            // several matches the first row is returned, with none, null.
            return
                await DbContext.Set<TSYS_User>()
                .FirstOrDefaultAsync(user =>
                    user.C_Mobile == loginModel.Mobile
                    && user.C_Password == loginModel.Password.ToLower()
                );
        }
        /// <summary>
        /// 根据门店查询用户
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public Task<IEnumerable<TSYS_User>> GetByStoreCodeAsync(string storeCode)
        {
            // The parameter is named without the @ prefix and is bound to @storeCode in the SQL
            // text.
            var parameters = new[] { new MySqlConnector.MySqlParameter("storeCode", storeCode) };
            // TPNT_StoreOrg maps a store to organizations; every user whose C_OrgCode is one of
            // those organizations is returned.
            var sql = @"SELECT B.* FROM TPNT_StoreOrg A
INNER JOIN TSYS_User B
ON A.C_OrgCode = B.C_OrgCode
WHERE A.C_StoreCode = @storeCode ";

            return Task.FromResult(DbContext.Database.GetList<TSYS_User>(sql, parameters));
        }

        public Task<IEnumerable<TSYS_User>> GetByRecordItemCodeAsync(string itemCode)
        {
            var parameters = new[] { new MySqlConnector.MySqlParameter("itemCode", itemCode) };
            // Walks from the record item to its record, the record's spot, the spot's store, that
            // store's organizations and finally their users, so the result is everyone in the
            // organizations tied to the store where the item was recorded.
            var sql = @"SELECT E.* FROM TISP_RecordItem A
INNER JOIN TISP_Record B ON B.C_ID = A.C_RecordCode
INNER JOIN TISP_Spot C ON C.C_Code = B.C_SpotCode
INNER JOIN TPNT_StoreOrg D ON D.C_StoreCode = C.C_StoreCode
INNER JOIN TSYS_User E ON D.C_OrgCode = E.C_OrgCode
WHERE A.C_ID = @itemCode ";

            return Task.FromResult(DbContext.Database.GetList<TSYS_User>(sql, parameters));
        }

        /// <summary>
        /// 根据查询用户（分页）
        /// </summary>
        /// <param name="searchModel"></param>
        public Task<PageData<TsysUserDetailWithOrgRoleViewModel>> GetByNameAsync(TsysUserSearchByNameModel searchModel)
        {
            // All five parameters are bound even when their filter is not added to the SQL; a null
            // G_UserId is sent as a database NULL through the string cast.
            var parameters = new[] {
                new MySqlConnector.MySqlParameter("Mobile",searchModel.C_Mobile),
                new MySqlConnector.MySqlParameter("Name",searchModel.C_Name),
                new MySqlConnector.MySqlParameter("OrganizeCode",searchModel.G_OrganizeCode.ToString()),
                new MySqlConnector.MySqlParameter("Status",searchModel.C_Status),
                new MySqlConnector.MySqlParameter("UserId",searchModel.G_UserId==null ? (string)null : searchModel.G_UserId.ToString())
            };
            // The LEFT joins keep users without a role, with null role columns, and give one row
            // per user and role pair; the INNER join drops users whose C_OrgCode has no TSYS_Org
            // row.
            var sql = @"SELECT A.*,C.C_Code AS RoleId, C.C_Name AS RoleName,D.C_Name AS OrgName,D.C_SName AS OrgSName,D.C_LName AS OrgLName,D.C_Type 
From TSYS_User A 
LEFT JOIN TSYS_UserRole B ON A.C_UserID = B.C_UserCode 
LEFT JOIN TSYS_Role C ON C.C_Code = B.C_RoleCode 
INNER JOIN TSYS_Org D ON D.C_Code = A.C_OrgCode
";
            // Because the role status test sits in WHERE on a left-joined table, users with no
            // role row are excluded whenever this status filter is applied, as are users with only
            // inactive roles.
            if (!String.IsNullOrEmpty(searchModel.C_Status))
            {
                sql += " WHERE A.C_Status = @Status AND C.C_Status = '1' AND D.C_Status = '1' ";
            }

            // Each following filter begins with AND, so it extends the WHERE clause opened by the
            // status filter; the LIKE with CONCAT is a substring match, e.g. Mobile "138" matches
            // "13812345678".
            if (!String.IsNullOrEmpty(searchModel.C_Mobile))
            {
                sql += " AND A.C_Mobile LIKE CONCAT('%', @Mobile, '%') ";
            }
            if (!String.IsNullOrEmpty(searchModel.C_Name))
            {
                sql += " AND A.C_Name LIKE CONCAT('%', @Name, '%') ";
            }
            // Guid.Empty means no organization filter.
            if (Guid.Empty != searchModel.G_OrganizeCode)
            {
                sql += " AND D.C_Code =@OrganizeCode ";
            }
            // The null test covers a missing user id; Guid.Empty also means no user filter.
            if (Guid.Empty != searchModel.G_UserId && null != searchModel.G_UserId)
            {
                sql += " AND A.C_UserID =@UserId ";
            }

            // Ordering by I_Sort here carries through the later GroupBy, which keeps groups in
            // order of their first row, so users come out in I_Sort order.
            sql += " ORDER BY A.I_Sort ASC ";
            var temp = DbContext.Database.GetList<TsysUserDetailWithOrgRoleDto>(sql, parameters);
            // A null list or a null first row yields a null page rather than an empty one.
            if (null == temp || null == temp.First())
            {
                return Task.FromResult<PageData<TsysUserDetailWithOrgRoleViewModel>>(null);
            }


            // Rows are grouped per user and the user fields are read from the first row, since
            // they repeat on every role row; roles are regrouped by RoleId and groups whose RoleId
            // is Guid.Empty are left out, so a user with roles R1 and R2 arrives as two rows and
            // becomes one view model with two RoleDto entries.
            var users = temp.GroupBy(b => b.C_UserID)
                .Select(g => new TsysUserDetailWithOrgRoleViewModel
                {
                    C_UserID = g.First().C_UserID,
                    C_LicenseCode = g.First().C_LicenseCode,
                    C_Post = g.First().C_Post,
                    C_UserName = g.First().C_UserName,
                    C_WechatID = g.First().C_WechatID,
                    C_ProgramID = g.First().C_ProgramID,
                    C_Name = g.First().C_Name,
                    I_Render = g.First().I_Render,
                    C_IDNum = g.First().C_IDNum,
                    C_OrgCode = g.First().C_OrgCode,
                    C_ImagePath = g.First().C_ImagePath,
                    D_BirthDay = g.First().D_BirthDay,
                    C_Address = g.First().C_Address,
                    I_Sort = g.First().I_Sort,
                    C_Mobile = g.First().C_Mobile,
                    C_Phone = g.First().C_Phone,
                    C_Email = g.First().C_Email,
                    C_Remark = g.First().C_Remark,
                    C_Status = g.First().C_Status,
                    OrgName = g.First().OrgName,
                    OrgSName = g.First().OrgSName,
                    OrgLName = g.First().OrgLName,
                    C_Type = g.First().C_Type,
                    Roles = g.GroupBy(d => d.RoleId).Where(f => !f.First().RoleId.Equals(Guid.Empty)).Select(f => new RoleDto
                    {
                        RoleId = f.First().RoleId,
                        RoleName = f.First().RoleName
                    })
                });

            // users is a deferred query, so it is enumerated once for Totals and again for Rows;
            // Totals counts every matched user, while Rows is one page: PageIndex 3 and PageSize
            // 10 skip 20 users and take users 21 to 30.
            return Task.FromResult(new PageData<TsysUserDetailWithOrgRoleViewModel>
            {
                Totals = users.ToList().Count,
                Rows = searchModel.IsPagination ? users.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize).ToList() : users.ToList(),
            });

        }

        /// <summary>
        /// 根据登录名和密码查询用户详细信息
        /// </summary>
        /// <param name="loginModel"></param>
        public Task<TsysUserDetailViewModel> GetUserDetailByAsync(LoginModel loginModel)
        {
            // Unlike LoginByAsync, the password is passed exactly as supplied, so the caller must
            // provide it in the stored form.
            var parameters = new[] {
                new MySqlConnector.MySqlParameter("Mobile",loginModel.Mobile),
                new MySqlConnector.MySqlParameter("Password",loginModel.Password)
            };
            // GROUP BY the user id folds the role rows into one row per user, with GROUP_CONCAT
            // giving comma-joined role names and codes such as "Admin,Inspector"; license data
            // comes through LEFT joins and may be null, while the organization is required by the
            // INNER join.
            var sql = @"SELECT A.*,GROUP_CONCAT(C.C_Name SEPARATOR ',') as RoleNames,GROUP_CONCAT(C.C_Code SEPARATOR ',') as RoleIds ,cast(G.C_Code as char) AS LicenseTypeCode, G.C_Name AS LicenseTypeName ,H.C_Type AS OrgTypeCode,H.C_Name AS OrgTypeName
From TSYS_User A 
LEFT JOIN TSYS_UserRole B ON A.C_UserID = B.C_UserCode 
LEFT JOIN TSYS_Role C ON C.C_Code = B.C_RoleCode 
LEFT JOIN TSYS_License F ON F.C_Code = A.C_LicenseCode
LEFT JOIN TSYS_LicenseType G ON G.C_Code = F.C_TypeCode
INNER JOIN TSYS_Org H ON H.C_Code = A.C_OrgCode
WHERE A.C_Mobile = @Mobile AND A.C_Password = @Password
 GROUP BY A.C_UserID";

            // No matching user returns null and skips loading privileges.
            var user = DbContext.Database.SqlQuery<TsysUserDetailViewModel>(sql, parameters).FirstOrDefault();
            if (user == null)
                return Task.FromResult(user);

            // DISTINCT removes a privilege granted by several roles; the status tests on the user,
            // role and privilege also drop rows where the left joins reached no privilege, and
            // I_Sort sets the order.
            var sqlpriv = @"SELECT DISTINCT E.*
From TSYS_User A 
LEFT JOIN TSYS_UserRole B ON A.C_UserID = B.C_UserCode 
LEFT JOIN TSYS_Role C ON C.C_Code = B.C_RoleCode 
LEFT JOIN TSYS_RolePriv D ON D.C_RoleCode = C.C_Code
LEFT JOIN TSYS_Priv E ON E.C_Code = D.C_PrivilegeCode
WHERE A.C_Mobile = @Mobile AND A.C_Password = @Password 
AND A.C_Status = '1' AND C.C_Status = '1' AND E.C_Status = '1'
ORDER BY E.I_Sort ASC
";

            var privAll = DbContext.Database.GetList<RoleTypePriv>(sqlpriv, parameters).ToList();

            // 因为系统登录的时候也会判断。登录后的第一个请求因为不是登录连接。会出现空指向异常。
            if (privAll.Count == 0 || privAll[0] == null)
                return Task.FromResult(user);

            //侧边栏菜单需要的模块类型
            if (!string.IsNullOrEmpty(loginModel.PrivModule))
            {
                //如果没有对应的模块不增加菜单
                if (!privAll.Any(t => t.C_Module == loginModel.PrivModule))
                    return Task.FromResult(user);
            }

            // The PrivModule check above only decides whether a tree is built; the tree itself
            // holds granted privileges of every module.
            var RoleTypePrivList = new List<RoleTypePrivTree>();
            // The whole privilege table, inactive rows included, gives the tree its shape, while
            // privAll decides which nodes survive.
            var PrivList = DbContext.TSYS_Priv.OrderBy(c => c.I_Sort).ToList();

            // Roots are privileges with a null C_ParentCode; the nested loops cover four levels,
            // and below the fourth level children come only from RecursionRoleTypePriv over
            // granted privileges.
            foreach (var item in PrivList.Where(m => m.C_ParentCode == null))
            {
                var tempt1 = new List<RoleTypePrivTree>();
                foreach (var item2 in PrivList.Where(m => m.C_ParentCode == item.C_Code))
                {
                    var tempt2 = new List<RoleTypePrivTree>();
                    foreach (var item3 in PrivList.Where(m => m.C_ParentCode == item2.C_Code))
                    {
                        var tempt3 = new List<RoleTypePrivTree>();
                        foreach (var item4 in PrivList.Where(m => m.C_ParentCode == item3.C_Code))
                        {
                            var tempt4 = new List<RoleTypePrivTree>();
                            // Granted privileges without a parent are filtered out first because
                            // the recursion calls Equals on each C_ParentCode; the result holds
                            // the granted descendants of item4 at any depth.
                            var TemptChildren1 = RecursionRoleTypePriv(privAll?.Where(t => t.C_ParentCode != null).ToList(), new List<RoleTypePrivTree>(), item4.C_Code);
                            // check4 is non-empty only when item4 itself is among the granted
                            // privileges.
                            var check4 = (
                                            from p in PrivList
                                            join pp in privAll
                                            on p.C_Code equals pp.C_Code
                                            where p.C_Code == item4.C_Code
                                            select new { p, pp }).Select(a => new
                                            {
                                                C_Code = a.pp.C_Code
                                            });
                            // A node is kept when it is granted or has a kept child; Open is true
                            // only with children, and Children is null rather than an empty list
                            // when there are none.
                            if (TemptChildren1.Count > 0 || check4.Any())
                                tempt4.Add(new RoleTypePrivTree
                                {
                                    C_Code = item4.C_Code,
                                    C_Name = item4.C_Name,
                                    C_ParentCode = item4.C_ParentCode,
                                    C_Type = item4.C_Type,
                                    I_Sort = item4.I_Sort,
                                    C_Remark = item4.C_Remark,
                                    C_ImageUrl = item4.C_ImageUrl,
                                    C_PageUrl = item4.C_PageUrl,
                                    C_Module = item4.C_Module,
                                    Open = TemptChildren1.Count > 0 ? true : false,
                                    Children = TemptChildren1.Count == 0 ? null : TemptChildren1
                                });
                            // tempt4 holds at most one node, which is merged into the third-level
                            // child list.
                            tempt3.AddRange(tempt4);
                        }
                        

                        // The same granted-or-has-children rule is applied one level up for item3.
                        var check3 = (
                                        from p in PrivList
                                        join pp in privAll
                                        on p.C_Code equals pp.C_Code
                                        where p.C_Code == item3.C_Code
                                        select new { p, pp }).Select(a => new
                                        {
                                            C_Code = a.pp.C_Code
                                        });
                        if (tempt3.Count > 0 || check3.Any())
                            tempt2.Add(new RoleTypePrivTree
                            {
                                C_Code = item3.C_Code,
                                C_Name = item3.C_Name,
                                C_ParentCode = item3.C_ParentCode,
                                C_Type = item3.C_Type,
                                I_Sort = item3.I_Sort,
                                C_Remark = item3.C_Remark,
                                C_ImageUrl = item3.C_ImageUrl,
                                C_PageUrl = item3.C_PageUrl,
                                C_Module = item3.C_Module,
                                Open = tempt3.Count > 0 ? true : false,
                                Children = tempt3.Count == 0 ? null : tempt3
                            });
                    }
                    
                    // Same rule for second-level item2, using the third-level nodes just
                    // collected.
                    var check2 = (
                                    from p in PrivList
                                    join pp in privAll
                                    on p.C_Code equals pp.C_Code
                                    where p.C_Code == item2.C_Code
                                    select new { p, pp }).Select(a => new
                                    {
                                        C_Code = a.pp.C_Code
                                    });
                    if (tempt2.Count > 0 || check2.Any())
                        tempt1.Add(new RoleTypePrivTree
                        {
                            C_Code = item2.C_Code,
                            C_Name = item2.C_Name,
                            C_ParentCode = item2.C_ParentCode,
                            C_Type = item2.C_Type,
                            I_Sort = item2.I_Sort,
                            C_Remark = item2.C_Remark,
                            C_ImageUrl = item2.C_ImageUrl,
                            C_PageUrl = item2.C_PageUrl,
                            C_Module = item2.C_Module,
                            Open = tempt2.Count > 0 ? true : false,
                            Children = tempt2.Count == 0 ? null : tempt2
                        });
                }
                
                // Same rule for each root: if only a third-level privilege P3 is granted, its
                // second-level parent and root are kept with Open true, and P3 is kept with
                // Children null.
                var check1 = (
                                from p in PrivList
                                join pp in privAll
                                on p.C_Code equals pp.C_Code
                                where p.C_Code == item.C_Code
                                select new { p, pp }).Select(a => new
                                {
                                    C_Code = a.pp.C_Code
                                });
                if (tempt1.Count > 0 || check1.Any())
                    RoleTypePrivList.Add(new RoleTypePrivTree
                    {
                        C_Code = item.C_Code,
                        C_Name = item.C_Name,
                        C_ParentCode = item.C_ParentCode,
                        C_Type = item.C_Type,
                        I_Sort = item.I_Sort,
                        C_Remark = item.C_Remark,
                        C_ImageUrl = item.C_ImageUrl,
                        C_PageUrl = item.C_PageUrl,
                        C_Module = item.C_Module,
                        Open = tempt1.Count > 0 ? true : false,
                        Children = tempt1.Count == 0 ? null : tempt1
                    });
            }

            // The tree is attached only when privileges exist and the requested module, if any, is
            // among them; otherwise RoleTypePrivS is left untouched.
            user.RoleTypePrivS = RoleTypePrivList;
            return Task.FromResult(user);
        }

        /// <summary>
        /// 处理操作权限
        /// </summary>
        /// <param name="sourceList"></param>
        /// <param name="list"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        private List<RoleTypePrivTree> RecursionRoleTypePriv(List<RoleTypePriv> sourceList, List<RoleTypePrivTree> list, string guid)
        {
            // Depth-first: for each item whose parent code equals guid, its own children are built
            // first and then the item is added to list, which is filled in place and returned; a
            // null C_ParentCode in sourceList throws, and a parent cycle would recurse until the
            // stack overflows.
            foreach (var item in sourceList.Where(m => m.C_ParentCode.Equals(guid)))
            {
                var TemptChildren = RecursionRoleTypePriv(sourceList, new List<RoleTypePrivTree>(), item.C_Code);
                list.Add(new RoleTypePrivTree
                {
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    I_Sort = item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_ImageUrl = item.C_ImageUrl,
                    C_PageUrl = item.C_PageUrl,
                    C_Module = item.C_Module,
                    Open = TemptChildren.Count > 0 ? true : false,
                    Children = TemptChildren.Count > 0 ? TemptChildren : null
                });
            }
            return list;
        }

        /// <summary>
        /// 获取系统级别的模块权限（权限分配，设备管理）
        /// </summary>
        /// <param name="sysList"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        private List<RoleTypePrivTree> SysRoleTypePriv(List<RoleTypePriv> sysList, List<RoleTypePriv> sourceList, List<RoleTypePrivTree> list, string guid)
        {
            // Builds the same nested shape as RecursionRoleTypePriv from sourceList, passing
            // sysList down at every level.
            foreach (var item in sourceList.Where(m => m.C_ParentCode.Equals(guid)))
            {
                var TemptChildren = SysRoleTypePriv(sysList, sourceList, new List<RoleTypePrivTree>(), item.C_Code);
                list.Add(new RoleTypePrivTree
                {
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    I_Sort = item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_ImageUrl = item.C_ImageUrl,
                    C_PageUrl = item.C_PageUrl,
                    C_Module = item.C_Module,
                    Open = TemptChildren.Count > 0 ? true : false,
                    Children = TemptChildren.Count > 0 ? TemptChildren : null
                });
            }
            return list;
        }

        /// <summary>
        /// 根据登录名和密码查询用户授权信息
        /// </summary>
        /// <param name="loginModel"></param>
        public TsysUserDetailViewModel GetUserDetail(LoginModel loginModel)
        {
            var parameters = new[] {
                new MySqlConnector.MySqlParameter("Mobile",loginModel.Mobile),
                new MySqlConnector.MySqlParameter("Password",loginModel.Password)
            };
            // The same user and role aggregation as the first query of GetUserDetailByAsync,
            // without license or organization columns or privileges, run synchronously.
            var sql = "SELECT A.*,GROUP_CONCAT(C.C_Name SEPARATOR ',') as RoleNames,GROUP_CONCAT(C.C_Code SEPARATOR ',') as RoleIds From TSYS_User A LEFT JOIN TSYS_UserRole B ON A.C_UserID = B.C_UserCode LEFT JOIN TSYS_Role C ON C.C_Code = B.C_RoleCode WHERE A.C_Mobile = @Mobile AND A.C_Password = @Password GROUP BY A.C_UserID";

            return DbContext.Database.SqlQuery<TsysUserDetailViewModel>(sql, parameters).FirstOrDefault();
        }

        /// <summary>
        /// 根据角色获取用户列表
        /// </summary>
        /// <param name="roleSearchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TSYS_User>> GetUserDetailByRole(TsysUserByRoleSearchModel roleSearchModel)
        {
            // One parameter per role, named by position: roles [a, b] become Role0 and Role1,
            // referenced as "@Role0,@Role1" in the IN list.
            var parameters = roleSearchModel.Roles.ToArray()
                .Select((role, index) => new MySqlConnector.MySqlParameter("Role" + index, role))
                .ToArray();
            // An empty role list becomes IN (''), which is valid SQL where IN () would not be, and
            // matches only an empty role code.
            var roleParameterNames = parameters.Length == 0 ? "''" : String.Join(",", parameters.Select(p => "@" + p.ParameterName));
            // The status test on B makes the LEFT join behave like an inner join; DISTINCT returns
            // a user once even when they hold several of the requested roles.
            var sql = "SELECT DISTINCT B.* FROM TSYS_UserRole A LEFT JOIN TSYS_User B ON B.C_UserID = A.C_UserCode WHERE A.C_RoleCode IN (" + roleParameterNames + ") AND B.C_Status = '1'";
            return Task.FromResult(DbContext.Database.GetList<TSYS_User>(sql, parameters));
        }
    }
}
