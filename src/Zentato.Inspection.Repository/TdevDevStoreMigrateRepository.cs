/*
 * Reads the migration history of one TDEV_DevStore device through a parameterized MySQL query.
 * Filters are appended only for the search fields that are set. Each row is joined with the
 * device's number code, the names of its previous and current stores and the creating user's name,
 * newest first. The query runs at once and the list is wrapped in an already-completed task.
 */
using MySqlConnector;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TdevDevStoreMigrateRepository : RepositoryBase<TDEV_DevStoreMigrate, string>, ITdevDevStoreMigrateRepository
    {
        public TdevDevStoreMigrateRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }

        public Task<IEnumerable<TdevDevStoreMigrateViewModel>> GetDevStoreMigrateList(TdevDevStoreMigrateSearchModel searchModel)
        {
            StringBuilder strSql = new StringBuilder();
            // All five parameters are always passed, even when their clause is not appended below,
            // so the parameter names must stay in step with the @ names in the SQL text.
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("DevStoreCode", searchModel.C_DevStoreCode),
                new MySqlParameter("Id", searchModel.C_ID),
                new MySqlParameter("Name", searchModel.C_Name),
                new MySqlParameter("CurrentStoreCode", searchModel.C_CurrentStoreCode),
                new MySqlParameter("LastStoreCode", searchModel.C_LastStoreCode),
            };
            // The device code condition is always present, so the result is limited to one
            // device's history no matter which optional filters are set.
            strSql.Append(@" select A.*,B.C_NumberCode,C.C_Name as C_LastStoreName,D.C_Name as C_CurrentStoreName,U.C_Name as C_UserName
from TDEV_DevStoreMigrate A 
LEFT JOIN TDEV_DevStore B on A.C_DevStoreCode=B.C_ID
LEFT JOIN TPNT_Store C on A.C_LastStoreCode=C.C_Code
LEFT JOIN TPNT_Store D on A.C_CurrentStoreCode=D.C_Code 
LEFT JOIN TSYS_User U on A.C_CreateBy=U.C_UserID
WHERE A.C_DevStoreCode=@DevStoreCode ");

            // A null or empty optional field adds no clause, so leaving a field blank widens the
            // result instead of matching blank values.
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                strSql.Append(" AND A.C_ID=@Id ");
            }

            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                strSql.Append(" AND A.C_Name=@Name ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_CurrentStoreCode))
            {
                strSql.Append(" AND A.C_CurrentStoreCode=@CurrentStoreCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_LastStoreCode))
            {
                strSql.Append(" AND A.C_LastStoreCode=@LastStoreCode ");
            }
            // Newest migrations come first because the sort is on creation time, descending.
            strSql.Append(" order by A.D_CreateOn desc ");
            // ToList runs the query immediately, so the returned task is already complete and no
            // database work is deferred to the caller.
            var model = DbContext.Database.SqlQuery<TdevDevStoreMigrateViewModel>(strSql.ToString(), parameters).ToList();
            return Task.FromResult(model as IEnumerable<TdevDevStoreMigrateViewModel>);
        }
    }
}
