/*
 * Queries TDEV_Hand through one raw MySQL statement built from optional search filters, then pages
 * the rows in memory. The total count is written back onto the search model before the page is
 * returned. The work runs synchronously and is wrapped in a completed Task.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV
{
    public class dev_HandRepository : RepositoryBase<TDEV_Hand, Guid>, Idev_HandRepository
    {
        public dev_HandRepository(InspectionDbContext DbContext) : base(DbContext)
        { 

        }
        public Task<IEnumerable<devHandViewModel>> GetConditionAsync(TdevHandSearchModel searchModel)
        {
            // Every parameter is always sent, even when its filter is not appended. The name is
            // wrapped in % so LIKE matches it anywhere, e.g. "pump" becomes "%pump%".
            MySqlParameter[] parameters = new MySqlParameter[]{
                new MySqlParameter("Status", searchModel.C_Status),
                new MySqlParameter("name",  "%" + searchModel.C_Name + "%"),
                new MySqlParameter("OrgCode",  searchModel.C_OrgCode),
                  new MySqlParameter("StoreCode",  searchModel.C_StoreCode),
                new MySqlParameter("Id ", searchModel.C_ID.ToString()),
                
            };

            StringBuilder sql = new StringBuilder();
            // Joins the org name, the store mapping used only by the store filter, and a per-hand
            // count of role links; ifnull makes bindCut 0 for hands with no role. Distinct
            // collapses the repeated rows a hand linked to several stores would give. where 1=1
            // lets every filter begin with "and".
            sql.Append("select distinct h.*,g.C_Name as C_OrgName,ifnull(rh.bindCut,0) as bindCut from TDEV_Hand h LEFT JOIN TSYS_Org g on (h.C_OrgCode=g.C_Code) LEFT JOIN TPNT_StoreOrg stororg on (g.C_Code=stororg.C_OrgCode)  LEFT JOIN (select C_HandCode,count(C_RoleCode) as bindCut from TSYS_RoleHand group by C_HandCode) rh on (rh.C_HandCode=h.C_ID) where 1=1");

            // A given status must match exactly; with none given, only rows whose status is '0'
            // are left out.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql.Append(" and h.C_Status=@Status ");
            }
            else {
                sql.Append(" and h.C_Status!='0' ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sql.Append(" and h.C_Name like @name");
            }
            if (!string.IsNullOrEmpty(searchModel.C_OrgCode))
            {
                sql.Append(" and h.C_OrgCode=@OrgCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql.Append(" and stororg.C_StoreCode=@StoreCode ");
            }
            // Guid.Empty means no id filter.
            if (searchModel.C_ID!=Guid.Empty)
            {
                sql.Append(" and h.C_ID=@Id ");
            }
            sql.Append(" order by I_Sort ");

            var result = DbContext.Database.GetList<devHandViewModel>(sql.ToString(), parameters);
            // TotalCount is the filtered row count before paging, or 0 when no row comes back.
            searchModel.TotalCount = result.FirstOrDefault() == null ? 0 : result.ToList().Count;
            // PageIndex is 1-based: PageIndex 2 with PageSize 15 skips 15 rows and returns rows 16
            // to 30. Without pagination, every row is returned.
            return Task.FromResult(searchModel.IsPagination ? (result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize)) : result);
        }
    }
}
