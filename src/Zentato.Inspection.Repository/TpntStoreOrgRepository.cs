/*
 * Reads and deletes organization-to-store links in TPNT_StoreOrg with hand-written MySQL
 * statements and named parameters. Store lookups join each store to its type, area, city and
 * province, so one row carries display names and region codes. The organization lookup goes the
 * other way, from a store to its organizations. Each method runs its statement synchronously and
 * returns an already-completed Task.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TpntStoreOrgRepository : RepositoryBase<TPNT_StoreOrg, Guid>, ITpntStoreOrgRepository
    {
        public TpntStoreOrgRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Removes every link row for the pair, so duplicate links go together. The result is true
        /// when the count returned by the statement is above zero, and false when no row matched.
        /// </summary>
        public Task<bool> DeleteByOrgStoreCodeAsync(Guid orgCode, string storeCode)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("orgCode",orgCode),
                new MySqlParameter("storeCode",storeCode),
             };
            var sql = "DELETE FROM TPNT_StoreOrg where C_OrgCode = @orgCode and C_StoreCode =@storeCode ";

            var result = DbContext.Database.ExecuteSqlNoQuery(sql,ps);
            if (result > 0)
                return Task.FromResult(true);
            return Task.FromResult(false);
        }

        /// <summary>
        /// Lists the stores linked to one organization, returning the link's own type as
        /// StoreOrgType and the organization's type as OrgTypeCode. Only active organizations and
        /// active store types are included.
        /// </summary>
        public Task<IEnumerable<TpntStoreViewModel>> GetStoresByOrgCodeAsync(TpntStoreSearchModel searchModel)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("orgCode",searchModel?.orgCode),
                new MySqlParameter("Status",searchModel?.C_Status),
                new MySqlParameter("Name",$"%{searchModel?.C_Name}%")
             };

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT B.C_Type AS OrgTypeCode, C.*,D.C_Name AS TypeName,G.C_Code AS ProvCode,G.C_Name AS ProvName,F.C_Code AS CityCode,F.C_Name AS CityName,E.C_Code AS AreaCode,E.C_Name AS AreaName,A.C_Type AS StoreOrgType FROM TPNT_StoreOrg A \r\nINNER JOIN TSYS_Org B ON B.C_Code = A.C_OrgCode\r\nINNER JOIN TPNT_Store C ON C.C_Code = A.C_StoreCode\r\nINNER JOIN TPNT_Type D ON D.C_Code = C.C_TypeCode\r\nINNER JOIN TBDM_Area E on E.C_Code = C.C_AreaCode\r\nINNER JOIN TBDM_City F ON F.C_Code = E.C_CityCode\r\nINNER JOIN TBDM_Prov G ON G.C_Code = F.C_ProvCode\r\nWHERE A.C_OrgCode = @orgCode AND B.C_Status = '1' AND D.C_Status = '1' ");
            // A given status filters stores by that value; with none given, only stores with
            // status '1' are returned.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                stringBuilder.Append($"  AND C.C_Status = @Status  ");
            }
            else
            {
                stringBuilder.Append($"  AND C.C_Status = '1'  ");
            }

            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                stringBuilder.Append(" AND C.C_Name  like  @Name  ");
            }
            // Grouping on the store ID keeps one row per store even when it is linked to the
            // organization more than once, and I_Sort sets the order.
            stringBuilder.Append(" group by C.C_ID order BY C.I_Sort asc");
            var list = DbContext.Database.GetList<TpntStoreViewModel>(stringBuilder.ToString(), ps);

            return Task.FromResult(list);
        }
        /// <summary>
        /// Returns each active store linked to at least one active organization, once per store.
        /// Because of the grouping, OrgTypeCode comes from a single one of its links.
        /// </summary>
        public Task<IEnumerable<TpntStoreViewModel>> GetAllStoresAsync()
        {
            var sql = "SELECT B.C_Type AS OrgTypeCode, C.*,D.C_Name AS TypeName,G.C_Code AS ProvCode,G.C_Name AS ProvName,F.C_Code AS CityCode,F.C_Name AS CityName,E.C_Code AS AreaCode,E.C_Name AS AreaName FROM TPNT_StoreOrg A \r\nINNER JOIN TSYS_Org B ON B.C_Code = A.C_OrgCode\r\nINNER JOIN TPNT_Store C ON C.C_Code = A.C_StoreCode\r\nINNER JOIN TPNT_Type D ON D.C_Code = C.C_TypeCode\r\nINNER JOIN TBDM_Area E on E.C_Code = C.C_AreaCode\r\nINNER JOIN TBDM_City F ON F.C_Code = E.C_CityCode\r\nINNER JOIN TBDM_Prov G ON G.C_Code = F.C_ProvCode\r\nWHERE B.C_Status = '1' AND C.C_Status = '1' AND D.C_Status = '1' group by C.C_ID  order BY C.I_Sort asc ";

            var list = DbContext.Database.GetList<TpntStoreViewModel>(sql, null);

            return Task.FromResult(list);
        }

        /// <summary>
        /// Returns the active organizations linked to a store, and nothing when the store itself is
        /// not active.
        /// </summary>
        public Task<IEnumerable<TsysOrganizeViewModel>> GetOrgsByStoreCodeAsync(string storeCode)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("storeCode",storeCode)
             };
            var sql = "SELECT B.* FROM TPNT_StoreOrg A \r\nINNER JOIN TSYS_Org B ON B.C_Code = A.C_OrgCode\r\nINNER JOIN TPNT_Store C ON C.C_Code = A.C_StoreCode\r\nWHERE A.C_StoreCode = @storeCode AND B.C_Status = '1' AND C.C_Status = '1'";

            var list = DbContext.Database.GetList<TsysOrganizeViewModel>(sql, ps);

            return Task.FromResult(list);
        }
    }
}
