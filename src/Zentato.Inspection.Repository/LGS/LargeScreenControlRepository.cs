/*
 * Reads and deletes large-screen control rows with parameterised SQL. DeleteByLargeScreenCodeAsync
 * removes the controls of one screen. GetConditionAsync builds a filtered query that also brings
 * in a type name from the code-detail table, writes the match count into the search model and can
 * return a single page. Both methods run synchronously and wrap their result in a completed task.
 */
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.LGS.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS
{
	public class LargeScreenControlRepository : RepositoryBase<TLGS_LargeScreenControl, string>, ILargeScreenControlRepository
	{
		public LargeScreenControlRepository(InspectionDbContext dbContext) : base(dbContext)
		{
		}

		/// <summary>
		/// 根据大屏code删除控件信息
		/// </summary>
		/// <returns></returns>
		public Task<bool> DeleteByLargeScreenCodeAsync(string largeScreenCode)
		{
			MySqlParameter[] parmList =
			{
				new MySqlParameter {ParameterName = "code", Value = largeScreenCode}
			};
			var sql = "DELETE FROM TLGS_LargeScreenControl where C_LargeScreenCode=@code ";
			// Returns true only when at least one row was deleted, so a screen with no controls
			// gives false.
			return Task.FromResult(DbContext.Database.ExecuteSqlNoQuery(sql, parmList) > 0);
		}

		public Task<IEnumerable<LargeScreenControlViewModel>> GetConditionAsync(LargeScreenControlSearch searchModel)
		{
			// Every parameter is always passed, but the SQL uses only those whose filter clause is
			// appended below.
			MySqlParameter[] parmList =
			{
				new MySqlParameter {ParameterName = "Status", Value = searchModel?.C_Status},
				new MySqlParameter {ParameterName = "ControlName", Value = "%" + searchModel?.C_ControlName + "%"},
				new MySqlParameter {ParameterName = "LargeScreenCode", Value = searchModel?.C_LargeScreenCode},
				new MySqlParameter {ParameterName = "type ", Value = searchModel?.C_Type},
				new MySqlParameter {ParameterName = "Id ", Value = searchModel?.C_ID}
			};
			StringBuilder sb = new StringBuilder();
			// The join sits in a derived table so the later filters and the order by can use bare
			// column names, including the joined C_TypeName; where 1=1 lets each filter begin with
			// and.
			sb.Append(@"select * from (
select t.*,d.C_Name as C_TypeName
from TLGS_LargeScreenControl t
LEFT JOIN TBDM_CodeDetail d on (t.C_Type=d.C_Code)
) tab  where 1=1");

			if (!string.IsNullOrEmpty(searchModel.C_Status))
			{
				sb.Append(" and C_Status=@Status ");
			}

			if (!string.IsNullOrEmpty(searchModel.C_ControlName))
			{
				sb.Append(" and C_ControlName like @ControlName");
			}

			if (!string.IsNullOrEmpty(searchModel.C_LargeScreenCode))
			{
				sb.Append(" and C_LargeScreenCode=@LargeScreenCode ");
			}

			if (!string.IsNullOrEmpty(searchModel.C_Type))
			{
				sb.Append(" and C_Type=@type ");
			}

			if (!string.IsNullOrEmpty(searchModel.C_ID))
			{
				sb.Append(" and C_ID=@Id ");
			}

			sb.Append(" order by D_CreateOn desc ");
			var result = DbContext.Database.GetList<LargeScreenControlViewModel>(sb.ToString(), parmList);
			// TotalCount holds the full match count before paging, and a first element of null is
			// treated as no rows.
			searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;
			if (result.Count() == 1 && result.First() == null)
			{
				result = null;
			}

			// PageIndex is one-based: PageIndex 3 with PageSize 20 skips 40 rows and takes 20. If
			// result was set to null, the paged result is null as well.
			return Task.FromResult(searchModel.IsPagination
				? result != null
					? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize)
					: null
				: result);
		}
	}
}
