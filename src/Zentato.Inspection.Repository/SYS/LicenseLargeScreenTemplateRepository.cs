/*
 * Stores and reads the links between licenses and large-screen templates. New links are added
 * through the EF Core context. A license's links are listed with license and template names by raw
 * SQL. Links are deleted by license alone or by license and template together. Adding only stages
 * the entity in the context, while both deletes run as SQL statements straight against the
 * database, so the two kinds of change take effect at different times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MySqlConnector;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.SYS.Interface;
using Zentato.Inspection.Model.ViewModel.SYS;

namespace Zentato.Inspection.Repository.SYS
{
    public class LicenseLargeScreenTemplateRepository : RepositoryBase<TSYS_LicenseLargeScreenTemplate, string>, ILicenseLargeScreenTemplateRepository
    {
        public LicenseLargeScreenTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task CreateLicenseLargeScreenTemplateAsync(TSYS_LicenseLargeScreenTemplate entity)
        {
            // AddAsync only marks the entity as Added, so the row is written when the caller saves
            // the context.
            await this.DbContext.Set<TSYS_LicenseLargeScreenTemplate>().AddAsync(entity);
        }

        public async Task<IEnumerable<LicenseLargeScreenTemplateModel>> GetList(string licenseCode)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("licenseCode",licenseCode)
            };
            // Both joins are LEFT, so a link row is kept even when its license or template row is
            // missing, and the name column is then null. The outer select lets the filter use the
            // derived table's C_LicenseCode.
            string sql = @" select * from (
select g.*,l.C_Name as C_LicenseName,m.C_Name as C_LargeScreenTemplateName from TSYS_LicenseLargeScreenTemplate g
LEFT JOIN TSYS_License l on (g.C_LicenseCode=l.C_Code)
LEFT JOIN TLGS_LargeScreenTemplate m on (g.C_LargeScreenTemplateCode=m.C_ID)
) tab where C_LicenseCode=@licenseCode ";
            IEnumerable<LicenseLargeScreenTemplateModel> result = this.DbContext.Database.GetList<LicenseLargeScreenTemplateModel>(sql.ToString(), mySqlParameter);
            // A result of exactly one null element is treated as no match and becomes null rather
            // than an empty sequence, so callers must check for null.
            if (result.Count() == 1 && result.First() == null)
            {
                result = null;
            }
            return await Task.FromResult(result);
        }

        public Task<bool> DeleteByLicenseCodeAsync(string licenseCode)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("licenseCode",licenseCode)
            };
            string sql = @"DELETE FROM TSYS_LicenseLargeScreenTemplate where C_LicenseCode = @licenseCode";
            var result = (int)this.DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            // The result is true only when at least one row was removed, so a license with no
            // links gives false.
            bool success = result > 0 ? true : false;
            return Task.FromResult(success);
        }

        public Task<bool> DeleteLicenseLargeScreenTemplateAsync(string licenseCode, string largeScreenTemplateCode)
        {
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("licenseCode",licenseCode),
                new MySqlParameter("largeScreenTemplateCode",largeScreenTemplateCode)

            };
            string sql = @"DELETE FROM TSYS_LicenseLargeScreenTemplate where C_LicenseCode = @licenseCode and C_LargeScreenTemplateCode=@largeScreenTemplateCode";
            var result = (int)this.DbContext.Database.ExecuteSqlNoQuery(sql, mySqlParameter);
            bool success = result > 0 ? true : false;
            return Task.FromResult(success);
        }
    }
}
