/*
 * Reads and deletes rows of TDEV_DevBox, which pair a box code with a device store code, using
 * parameterized MySQL run on the shared database context. The delete removes every row for one
 * store code. The list query joins in the box and store names and adds a filter for each search
 * field that is not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV.Interface;

namespace Zentato.Inspection.Repository.DEV
{
    public class DevBoxRepository : RepositoryBase<TDEV_DevBox, string>, IDevBoxRepository
    {
        public DevBoxRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
        /// <summary>
        /// 根据店号删除对应设置
        /// </summary>
        /// <param name="devStoreCode"></param>
        /// <returns></returns>
        public Task<bool> DeleteBYDevStoreCode(string devStoreCode)
        {
            // The store code is sent as a named parameter and is never spliced into the SQL text.
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("devStoreCode",devStoreCode) };

            string sql = $@"DELETE FROM TDEV_DevBox where C_DevStoreCode=@devStoreCode ";
            DbContext.Database.ExecuteSqlNoQuery(sql, sqlParams);
            // True is returned once the statement has run; the result of ExecuteSqlNoQuery is not
            // examined.
            return Task.FromResult(true);
        }
        //获取设备店列表
        public Task<IEnumerable<DevBoxViewModel>> GetConditionAsync(DevBoxSearchModel searchModel)
        {
            var sqlParams = new[] { new MySqlConnector.MySqlParameter("DevStoreCode",searchModel.C_DevStoreCode),
            new MySqlConnector.MySqlParameter("BoxCode",searchModel.C_BoxCode),
            new MySqlConnector.MySqlParameter("Id ",searchModel.C_ID)};
            StringBuilder stringBuilder = new StringBuilder();
            // The join sits inside a derived table, so the filters below can use plain column
            // names, including the aliased name columns. "where 1=1" lets every filter begin with
            // " and".
            stringBuilder.Append(@"select * from (
select b.*,d.C_Name as C_BoxName,s.C_Name as C_DevStoreName
from TDEV_DevBox b
LEFT JOIN TDEV_Box d on (b.C_BoxCode=d.C_ID)
LEFT JOIN TDEV_DevStore s on (b.C_DevStoreCode=s.C_ID)
) tab where 1=1");
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                stringBuilder.Append($" and C_DevStoreCode=@DevStoreCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode))
            {
                stringBuilder.Append($" and C_BoxCode=@BoxCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                stringBuilder.Append($" and C_ID=@Id ");
            }
            // No total count or paging is applied here; the whole list is returned, newest first.
            stringBuilder.Append($" order by D_CreateOn desc ");
            var page = DbContext.Database.GetList<DevBoxViewModel>(stringBuilder.ToString(), sqlParams);
            // A list whose only element is null becomes null, so callers receive null rather than
            // a one-item sequence.
            if (page.Count() == 1 && page.First() == null)//解决黑名单 分页报错的问题
            {
                page = null;
            }
            return Task.FromResult(page);
        }
    }
}
