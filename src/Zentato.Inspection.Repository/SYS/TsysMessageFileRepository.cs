/*
 * Deletes and lists rows of TSYS_MessageFile through raw, parameterized SQL run on the EF Core
 * context's database. DeleteMultitByID deletes by a list of IDs, or by message code when no IDs
 * are given, and reports whether any row went. GetList builds a filtered query sorted newest
 * first, stores the full match count on the search model, then optionally cuts one page. Both
 * methods run synchronously and return already-completed tasks.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.SYS.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS
{
    public class TsysMessageFileRepository : RepositoryBase<TSYS_MessageFile, string>, ITsysMessageFileRepository
    {
        public TsysMessageFileRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }

        public Task<bool> DeleteMultitByID(List<string> IdList, string messageCode)
        {
            MySqlParameter[] parameters = null;

            if (IdList != null && IdList.Count > 0)
            {
                // Each ID gets its own parameter, named by position, so the IN list is bound
                // rather than concatenated; for example two IDs give "in (@id0,@id1)".
                parameters = IdList.Select((id, index) => new MySqlParameter("id" + index, id)).ToArray();
                var ids = string.Join(",", parameters.Select(p => "@" + p.ParameterName));
                string sqlDelete = $" DELETE from TSYS_MessageFile  where C_ID in ({ids}) ";
                int row = this.DbContext.Database.ExecuteSqlNoQuery(sqlDelete, parameters);
                // False when no row matched, true for one or more deleted rows.
                var result = row > 0;
                return Task.FromResult(result);
            }
            else
            {
                // With a null or empty ID list, every file of the given message code is deleted
                // instead.
                parameters = new MySqlParameter[] {
                    new MySqlParameter("code", messageCode)
                };

                string sqlDelete = $" DELETE from TSYS_MessageFile  where C_MessageCode=@code; ";
                int row = this.DbContext.Database.ExecuteSqlNoQuery(sqlDelete, parameters);
                var result = row > 0;
                return Task.FromResult(result);
            }
        }


        public Task<IEnumerable<MessageFileViewModel>> GetList(TsysMessageFileSearchModel searchModel)
        {
            // All three parameters are always passed, even when their clause is not added to the
            // SQL.
            MySqlParameter[] parameters = {
                new MySqlParameter("Status", searchModel.C_Status),
                new MySqlParameter("id", searchModel.C_ID),
                new MySqlParameter("messageCode", searchModel.C_MessageCode)
            };

            var sbSql = new StringBuilder();
            sbSql.Append(@" select * from TSYS_MessageFile ");

            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sbSql.Append(@" where C_Status=@Status  ");
            }
            else
            {
                // Without an explicit status, rows whose status is '0' are left out.
                sbSql.Append(@" where C_Status!='0' ");
            }

            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sbSql.Append(" and C_ID=@id ");
            }


            // Only null skips this filter, so an empty string still matches rows with an empty
            // message code.
            if (searchModel.C_MessageCode != null)
            {
                sbSql.Append("  and C_MessageCode=@messageCode  ");
            }

            sbSql.Append(" order by D_CreateOn desc ");

            var list = this.DbContext.Database.GetList<MessageFileViewModel>(sbSql.ToString(), parameters);

            // TotalCount is the count before paging.
            searchModel.TotalCount = list.First() != null ? list.ToList().Count : 0;

            if (searchModel.TotalCount == 0)
            {
                list = new List<MessageFileViewModel>();
            }

            // PageIndex starts at 1: page 2 with PageSize 10 skips 10 rows and takes 10.
            return Task.FromResult(searchModel.IsPagination ? list.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : list);
        }
    }
}
