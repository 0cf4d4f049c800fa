/*
 * Lists the documents of one device store by merging two sources. The first is the store's own
 * TDEV_DevStoreDoc rows. The second is the TDEV_DeviceTempArchives rows of the templates that the
 * store references. Filters for status, name, id and an id list are appended to the SQL. The
 * combined rows are sorted, counted onto the search model and optionally paged in memory.
 */
using MySqlConnector;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TdevDevStoreDocRepository : RepositoryBase<TDEV_DevStoreDoc, string>, ITdevDevStoreDocRepository
    {
        public TdevDevStoreDocRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }

        public Task<IEnumerable<TdevDevStoreDocViewModel>> GetDevFile(TdevDevStoreDocSearchModel searchModel)
        {
            // This is a list rather than an array because the IdList branch adds parameters later.
            var sqlParams = new List<MySqlParameter> {
                new MySqlParameter("Status",searchModel.C_Status),
                new MySqlParameter("name","%"+searchModel.C_Name+"%"),
                new MySqlParameter("devStoreCode",searchModel.C_DevStoreCode),
                new MySqlParameter("Id ",searchModel.C_ID),
                };

            // The archive branch reports @devStoreCode as its store code, so the outer store
            // filter keeps template archives as well. Template codes come from the store's device,
            // ops, repair and run template columns. UNION drops identical rows, and both branches
            // must keep the same column order.
            var sql = @"select * from (
select C_ID,C_Name,C_DevStoreCode,C_Type,C_Url,C_Remark,C_CreateBy,D_CreateOn,C_Status from TDEV_DevStoreDoc
union
select * from (
select C_ID,C_Name,@devStoreCode as C_DevStoreCode,C_Type,C_Url,C_Remark,C_CreateBy,D_CreateOn,C_Status from TDEV_DeviceTempArchives
where C_DevTempCode in (
select  C_DevTempCode as id from  TDEV_DevStore  where C_ID =@devStoreCode
union 
select  C_OpsTempCode as id from  TDEV_DevStore  where C_ID =@devStoreCode
union
select  C_RepairTempCode as id from  TDEV_DevStore  where C_ID =@devStoreCode
union
select  C_RunTempCode as id from  TDEV_DevStore  where C_ID =@devStoreCode
)) tab)tabs
where C_DevStoreCode=@devStoreCode";
            // With no status given, rows with status '0' are excluded.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sql += " and C_Status=@Status ";
            }
            else
            {
                sql += " and C_Status!='0' ";
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sql += " and C_Name like @name";
            }
            // Each id gets its own parameter. For example, three ids produce "C_ID in
            // (@idItem0,@idItem1,@idItem2)", so the values stay parameterised.
            if (searchModel.IdList != null && searchModel.IdList.Count > 0)
            {
                var idNames = new List<string>();
                var index = 0;
                foreach (var id in searchModel.IdList)
                {
                    idNames.Add("@idItem" + index);
                    sqlParams.Add(new MySqlParameter("idItem" + index, id));
                    index++;
                }
                var str = string.Join(",", idNames);
                sql += $" and C_ID in ({str}) ";
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sql += " and C_ID=@Id ";
            }
            // Rows are sorted alphabetically by name, and newest first within the same name.
            sql += " order by C_Name asc,D_CreateOn desc ";

            IEnumerable<TdevDevStoreDocViewModel> result = DbContext.Database.GetList<TdevDevStoreDocViewModel>(sql, sqlParams.ToArray());
            // TotalCount is the full match count taken before paging.
            searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;


            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);

        }

    }
}
