/*
 * Searches AI boxes joined with their store and template names. The SQL is built from whichever
 * filters in the search model are set, and paging is done in memory. Before any paging, the total
 * number of matching rows is written back into the search model, so callers read both the page and
 * the count from one call.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.HumanTrafficCount;
using Zentato.Inspection.Repository.TAIC.Interface;
using Microsoft.EntityFrameworkCore;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MySqlConnector;
using System.Linq.Expressions;

namespace Zentato.Inspection.Repository.TAIC
{
    public class TaicAIBoxRepository : RepositoryBase<TaicAibox, string>, ITaicAIBoxRepository
    {
        public TaicAIBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public Task<IEnumerable<AiBoxModel>> GetList(AiBoxSearchModel searchModel)
        {
            // All three parameters are always passed, even when their clause is not appended. The
            // name is wrapped in % so LIKE matches any substring.
            MySqlParameter[] mySqlParameter = new MySqlParameter[]
            {
                new MySqlParameter("Status",searchModel.CStatus),
                new MySqlParameter("storeCode",searchModel.CStoreCode),
                new MySqlParameter("name",$"%{searchModel.Name}%"),
            };
            StringBuilder sql = new StringBuilder();

            // Columns are aliased to the model's property names inside a derived table, so the
            // filters below can use those aliases. "1=1" lets every optional filter start with
            // AND.
            sql.Append(@" select * from (
select a.C_ID as CId,
a.C_Name as CName,
a.C_AIBoxNo as CAiboxNo, 
a.C_QRCode as CQrcode, 
a.C_MachineCode as CMachineCode, 
a.D_ProdDate as DProdDate,
a.C_AIBoxTemplateCode as CAIBoxTemplateCode, 
t.C_Name as CAIBoxTemplateName, 
a.C_StoreCode as CStoreCode,
s.C_Name as CStoreName, 
a.C_CfgUrl as CCfgUrl, 
a.I_Sort as I_Sort, 
a.C_Remark as CRemark, 
a.C_CreateBy as CCreateBy,
a.D_CreateOn as DCreateOn, 
a.C_LastUpdatedBy as CLastUpdatedBy, 
a.D_LastUpdatedOn as DLastUpdatedOn,
a.C_RunStatus as CRunStatus, 
a.C_Status as CStatus
from TAIC_AIBox a
LEFT JOIN TPNT_Store s on (a.C_StoreCode=s.C_Code)
LEFT JOIN TAIC_AIBoxTemplate t on (a.C_AIBoxTemplateCode=t.C_ID)
) tab Where 1=1 
");
            if (searchModel.CStatus.HasValue)
            {
                sql.Append(" AND CStatus=@Status  ");
            }
            if (!string.IsNullOrEmpty(searchModel.CStoreCode))
            {
                sql.Append(" and CStoreCode=@storeCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.Name))
            {
                sql.Append(" and CName like @name ");
            }
            sql.Append(" order by DCreateOn desc ");
            IEnumerable<AiBoxModel> result = this.DbContext.Database.GetList<AiBoxModel>(sql.ToString(), mySqlParameter);
            // A first element of null is taken as no rows and gives a count of zero. Otherwise the
            // count covers every matched row before paging.
            searchModel.TotalCount = (result.First() != null) ? result.ToList().Count : 0;
            if (searchModel.TotalCount == 0)
            {
                result = new List<AiBoxModel>();
            }
            // Paging skips (PageIndex - 1) * PageSize rows. For example, page 3 with size 10 skips
            // 20 rows and takes rows 21 to 30 of the already fetched list.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }
    }
}
