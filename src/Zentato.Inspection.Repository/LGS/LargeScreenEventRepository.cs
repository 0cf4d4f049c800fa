/*
 * Reads and updates large-screen event rows with hand-written MySQL SQL run through the context's
 * database helpers. GetConditionAsync wraps the event table in a derived table that joins control,
 * store, box and code-detail names. It adds one filter per non-empty search field, runs the query,
 * writes the total row count back onto the search model, and pages the rows in memory.
 * UpdateLargeScreenEventStatusBYId sets one row's status by id. Both methods do their work
 * synchronously and return already-completed tasks.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.LGS
{
    public class LargeScreenEventRepository : RepositoryBase<TLGS_LargeScreenEvent, string>, ILargeScreenEventRepository
    {
        public LargeScreenEventRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public Task<IEnumerable<LargeScreenEventViewModel>> GetConditionAsync(LargeScreenEventSearch searchModel)
        {
            // Every parameter is built whatever the filters are, and the SQL refers only to the
            // ones it appends. The name value is wrapped in % for a substring LIKE match, so
            // "Lobby" becomes "%Lobby%".
            MySqlParameter[] sqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("Status",searchModel?.C_Status),
                new MySqlParameter("name","%"+searchModel?.C_Name+"%"),
                new MySqlParameter("ControlCode",searchModel?.C_ControlCode),
                new MySqlParameter("devStoreCode",searchModel?.C_DevStoreCode),
                new MySqlParameter("boxCode",searchModel?.C_BoxCode),
                new MySqlParameter ("type " , searchModel?.C_Type), 
                new MySqlParameter ("Id " , searchModel?.C_ID), 
                
            };

            StringBuilder sb = new StringBuilder();
            // The derived table "tab" lets the appended filters and the ORDER BY use plain column
            // names for both event and joined fields. The LEFT JOINs keep events that have no
            // matching row, with null names. "where 1=1" lets each filter begin with " and".
            sb.Append(@"select * from (
select t.*,c.C_ControlName,s.C_Name as C_DevStoreName,b.C_Name as C_BoxName,d.C_Name as C_TypeName
from TLGS_LargeScreenEvent t
LEFT JOIN TLGS_LargeScreenControl c on (t.C_ControlCode=c.C_ID)
LEFT JOIN TDEV_DevStore s on (t.C_DevStoreCode=s.C_ID)
LEFT JOIN TDEV_Box b on (t.C_BoxCode=b.C_ID)
LEFT JOIN TBDM_CodeDetail d on (t.C_Type=d.C_Code)
) tab  where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sb.Append(" and C_Status=@Status ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sb.Append(" and C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ControlCode))
            {
                sb.Append(" and C_ControlCode=@ControlCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                sb.Append(" and C_DevStoreCode=@devStoreCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode))
            {
                sb.Append(" and C_BoxCode=@boxCode ");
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
            IEnumerable<LargeScreenEventViewModel> list = this.DbContext.Database.GetList<LargeScreenEventViewModel>(sb.ToString(), sqlParameter);
            // TotalCount counts the full filtered result before paging.
            searchModel.TotalCount = list.First() != null ? list.ToList().Count : 0;
            // A result whose only element is null is treated as no rows, and the caller receives
            // null.
            list = list.Count() == 1 && list.First() == null ? null : list;
            // PageIndex starts at 1. With PageIndex 3 and PageSize 10, the code skips 20 rows and
            // takes rows 21–30.
            return Task.FromResult(searchModel.IsPagination ? (list?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize)) : list);
        }

        public Task<bool> UpdateLargeScreenEventStatusBYId(string Id, string status)
        {
            MySqlParameter[] sqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("satus",status ),
                new MySqlParameter("id",Id)
            };
            string sql = "UPDATE TLGS_LargeScreenEvent SET C_Status = @satus WHERE (C_ID =@id); ";
            int affectedRows = this.DbContext.Database.ExecuteSqlNoQuery(sql, sqlParameter);
            // True when at least one row with that id was reported as affected.
            return Task.FromResult(affectedRows > 0);
        }

    }
}
