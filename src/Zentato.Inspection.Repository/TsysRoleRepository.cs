/*
 * Lists roles together with their license, license type and organization names through one raw SQL
 * query, adding the license and status filters only when those arguments are non-empty.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TsysRoleRepository : RepositoryBase<TSYS_Role, Guid>, ITsysRoleRepository
    {
        public TsysRoleRepository(InspectionDbContext dbContext) : base(dbContext)
        { }
        /// <inheritdoc />
        public Task<IEnumerable<TsysRoleOrgLicenseViewModel>> GetBylicenseCodeAsync(string licenseCode, string status)
        {
            var parameters = new MySqlParameter[]
            {
                new MySqlParameter("licenseCode",licenseCode),
                new MySqlParameter("status",status),
            };
            // The WHERE tests on B, C and D drop any role without an active license, license type
            // and organization, so these LEFT JOINs behave as inner joins; joining organizations
            // by license code can give several rows per role, and the GROUP BY on A.C_Code folds
            // them to one row each.
            string strSql = @"SELECT A.*,B.C_TypeCode AS LicenseTypeCode,B.C_Name AS LicenseName,C.C_Name AS OrgName,D.C_Name AS LicenseTypeName FROM TSYS_Role A 
LEFT JOIN TSYS_License B ON A.C_LicenseCode = B.C_Code
LEFT JOIN TSYS_Org C ON C.C_LicenseCode = B.C_Code
LEFT JOIN TSYS_LicenseType D ON D.C_Code = B.C_TypeCode
WHERE B.C_Status = '1' AND C.C_Status = '1' AND D.C_Status = '1' ";
            if (!string.IsNullOrEmpty(licenseCode))
            {
                strSql += " AND A.C_LicenseCode =@licenseCode ";
            }
            if (!string.IsNullOrEmpty(status))
            {
                strSql += " AND A.C_Status =@status ";
            }
            strSql += " GROUP BY A.C_Code  ORDER BY  A.I_Sort";
            return Task.FromResult(DbContext.Database.GetList<TsysRoleOrgLicenseViewModel>(strSql, parameters));
        }
    }
}
