/*
 * Lists the migration history of one device box from TDEV_DevBoxMigrate, newest first. Each row
 * carries the box name and number and the names of the previous and current stores. The count is
 * then recorded and a page can be taken.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV
{
    public class dev_DevBoxMigrateRepository : RepositoryBase<TDEV_DevBoxMigrate, string>, Idev_DevBoxMigrateRepository
    {
        public dev_DevBoxMigrateRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }

        public Task<IEnumerable<dev_DevBoxMigrateModel>> GetConditionAsync(dev_DevBoxMigrateSearchModel searchModel)
        {
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("devBoxCode", searchModel.C_DevBoxCode) };
            StringBuilder sql = new StringBuilder();

            // TPNT_Store is joined twice under different aliases, once for the previous store and
            // once for the current one, each matched on C_Code. The box code filter is always
            // applied; it is not optional like the filters in the other list queries.
            sql.Append(@"select d.C_ID,d.C_Name,d.C_DevBoxCode,
b.C_Name as C_DevBoxName,b.C_BoxNo,
d.C_LastStoreCode,s.C_Name as C_LastStoreName,
d.C_CurrentStoreCode,store.C_Name as C_CurrentStoreName,
d.C_Remark,d.C_CreateBy,d.D_CreateOn
from TDEV_DevBoxMigrate d 
LEFT JOIN TDEV_Box b on (d.C_DevBoxCode=b.C_ID)
LEFT JOIN TPNT_Store s on (d.C_LastStoreCode=s.C_Code)
LEFT JOIN TPNT_Store store on (d.C_CurrentStoreCode=store.C_Code)
where d.C_DevBoxCode=@devBoxCode order by d.D_CreateOn desc ");
            var page = DbContext.Database.GetList<dev_DevBoxMigrateModel>(sql.ToString(), sqlParams);

            // The count is taken over all rows for the box before paging.
            searchModel.TotalCount = page?.First() == null ? 0 : page.ToList().Count;
            return Task.FromResult(searchModel.IsPagination ? page?.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : page);
        }
    }
}
