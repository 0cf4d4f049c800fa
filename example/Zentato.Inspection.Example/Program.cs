/*
 * Runs an end-to-end check of the user repository against a MySQL-compatible database. It creates
 * the schema if absent, then seeds one organisation, role, privilege and user, linked through one
 * role-privilege row and one user-role row. It then logs in with a wrong password and a right one,
 * and prints the user's roles and privilege tree. Keys are fresh Guids, or built from one for the
 * privilege code, so repeat runs add new rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Example
{
    /// <summary>
    /// 示例：建库，添加机构、角色（一个权限）和用户，然后登录并打印用户、角色和菜单树
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            // The environment variable wins. The ?? fallback applies only when the variable is
            // unset (null), not when it is set to an empty string.
            var connection = Environment.GetEnvironmentVariable("INSPECTION_DB")
                ?? "Server=localhost;User ID=inspection;Password=inspection;Database=inspection";
            var options = new DbContextOptionsBuilder<InspectionDbContext>()
                .UseMySql(connection, ServerVersion.Parse("10.11-mariadb")).Options;
            using (var context = new InspectionDbContext(options))
            {
                // EnsureCreated builds the database and tables only when the database does not
                // exist. It does not migrate an existing schema, so an older database keeps its
                // old tables.
                context.Database.EnsureCreated();
                // Ticks modulo 100000000 keeps the last eight digits, and D8 zero-pads them, so
                // the mobile is always 11 characters. For example, ticks ending in 00012345 give
                // 13800012345.
                var mobile = "138" + (DateTime.Now.Ticks % 100000000).ToString("D8");
                var org = new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "示例机构", C_Type = "PARTY_TYPE_001", C_Status = "1" };
                var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "管理员", C_Status = "1" };
                var priv = new TSYS_Priv { C_Code = "EXAMPLE_" + Guid.NewGuid().ToString("N"), C_Name = "巡检管理", C_Module = "WEB", C_Status = "1", I_Sort = 1 };
                // The user points at the organisation through C_OrgCode, so org must exist first
                // for its Guid to be read here.
                var user = new TSYS_User { C_UserID = Guid.NewGuid(), C_OrgCode = org.C_Code, C_Name = "张三", C_Mobile = mobile, C_Password = "secret", C_Status = "1" };
                context.AddRange(org, role, priv, user);
                // The link rows reference role and privilege by their keys. All six entities are
                // written together by the single SaveChangesAsync below.
                context.Add(new TSYS_RolePriv { C_ID = Guid.NewGuid(), C_RoleCode = role.C_Code, C_PrivilegeCode = priv.C_Code });
                context.Add(new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user.C_UserID, C_RoleCode = role.C_Code });
                await context.SaveChangesAsync();

                var users = new RepositoryWrapper(context).TsysUserRepository;
                // Only a null result counts as a failed login here. If a wrong password returned
                // anything non-null, nothing would be printed.
                if (await users.LoginByAsync(new LoginModel { Mobile = mobile, Password = "wrong" }) == null)
                    Console.WriteLine("Login with a wrong password failed.");
                var login = new LoginModel { Mobile = mobile, Password = "secret" };
                if (await users.LoginByAsync(login) == null)
                {
                    Console.WriteLine("Login failed.");
                    return;
                }
                // Takes the same LoginModel again rather than using the result of the login call
                // above.
                var detail = await users.GetUserDetailByAsync(login);
                Console.WriteLine($"User {detail.C_Name} ({detail.C_Mobile}), roles: {detail.RoleNames}");
                Print(detail.RoleTypePrivS, "  ");
            }
        }

        /// <summary>
        /// Walks the menu tree depth-first: each node prints at the current indent, then its
        /// Children print two spaces deeper. A null list is treated as empty, which also ends the
        /// recursion at leaves.
        /// </summary>
        private static void Print(List<RoleTypePrivTree> menu, string indent)
        {
            foreach (var item in menu ?? new List<RoleTypePrivTree>())
            {
                Console.WriteLine($"{indent}{item.C_Name} [{item.C_Code}]");
                Print(item.Children, indent + "  ");
            }
        }
    }
}
