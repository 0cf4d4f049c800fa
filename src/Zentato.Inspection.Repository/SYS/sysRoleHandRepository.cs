/*
 * Manages the rows that link roles to hand devices, keyed by Guid. Links are added through the EF
 * Core context and removed by raw SQL, either every link of a role or one role and hand pair. A
 * role's links are listed with role and hand details by raw SQL.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.SYS.Interface;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using Zentato.Inspection.Repository;
using MySqlConnector;
using Zentato.Inspection.Model.ViewModel.SYS;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS
{
    public class sysRoleHandRepository : RepositoryBase<TSYS_RoleHand, Guid>, IsysRoleHandRepository
    {
        public sysRoleHandRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task CreateRoleHandAsync(TSYS_RoleHand entity)
        {
            // Only stages the entity. It is written when the caller saves the context.
            await this.DbContext.Set<TSYS_RoleHand>().AddAsync(entity);
        }

        public Task<bool> DeleteByRoleIdAsync(Guid roleId)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("roleId",roleId)
            };
            // The Guid role id is matched against the C_RoleCode column.
            string sql = @"DELETE FROM TSYS_RoleHand where C_RoleCode = @roleId";
            var result = this.DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            // Gives false when the role had no links to delete.
            bool success = result > 0;
            return Task.FromResult(success);
        }

        public Task<bool> DeleteRoleHandAsync(Guid roleId, Guid handCode)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("roleId",roleId),
                new MySqlParameter("handId",handCode)

            };
            // The SQL parameter handId carries the handCode argument.
            string sql = @"DELETE FROM TSYS_RoleHand where C_RoleCode = @roleId and C_HandCode=@handId";
            var result = this.DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            bool success = result > 0;
            return Task.FromResult(success);
        }

        public async Task<IEnumerable<TSYSRoleHandModel>> GetList(Guid roleId)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("roleId",roleId)
            };
            // LEFT joins keep links whose hand or role row is missing, leaving the name, number,
            // machine code and marker columns null.
            string sql = @" select rh.*,r.C_Name as C_RoleName,dh.C_Name as C_HandName,dh.C_HandNo,dh.C_MachineCode,dh.C_Marker
from TSYS_RoleHand rh 
LEFT JOIN TDEV_Hand dh on (rh.C_HandCode=dh.C_ID)
LEFT JOIN TSYS_Role r on (rh.C_RoleCode=r.C_Code) where rh.C_RoleCode=@roleId ";
            // Unlike the license list, there is no check for a lone null element, so whatever the
            // helper yields is returned as is.
            IEnumerable<TSYSRoleHandModel> result = this.DbContext.Database.GetList<TSYSRoleHandModel>(sql, mySqlParameter);
            return await Task.FromResult(result);
        }
    }
}
