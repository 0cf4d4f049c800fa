/*
 * Adds two reads to the Guid-keyed store repository: the full list of store types, and a single
 * store found by code. The single-store read joins in the type name and the area, city and
 * province codes and names.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    ///网点Repository
    /// </summary>
    public class TpntStoreRepository : RepositoryBase<TPNT_Store, Guid>, ITpntStoreRepository
    {
        public TpntStoreRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 获取网点类型
        /// </summary>
        /// <returns></returns>
        public IList<TPNT_Type> GetAllPntType()
        {
            // Loads every store type row, whether active or not.
            return DbContext.Set<TPNT_Type>().ToList();
        }

        public Task<TpntStoreViewModel> GetStoreByCodeAsync(string code)
        {
            MySqlParameter[] ps = new MySqlParameter[] {
                new MySqlParameter("code",code)
             };
            var sql = "SELECT C.*,D.C_Name AS TypeName,G.C_Code AS ProvCode,G.C_Name AS ProvName,F.C_Code AS CityCode,F.C_Name AS CityName,E.C_Code AS AreaCode,E.C_Name AS AreaName FROM TPNT_Store C \r\nINNER JOIN TPNT_Type D ON D.C_Code = C.C_TypeCode\r\nINNER JOIN TBDM_Area E on E.C_Code = C.C_AreaCode\r\nINNER JOIN TBDM_City F ON F.C_Code = E.C_CityCode\r\nINNER JOIN TBDM_Prov G ON G.C_Code = F.C_ProvCode\r\nWHERE C.C_Code = @code";

            var list = DbContext.Database.GetList<TpntStoreViewModel>(sql, ps);

            // The inner joins drop a store whose type or region rows are missing, so such a store
            // gives null, just as an unknown code does.
            return Task.FromResult(list.FirstOrDefault());
        }
    }
}
