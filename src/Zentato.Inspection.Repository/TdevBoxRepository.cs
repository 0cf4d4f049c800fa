/*
 * Looks up boxes together with the image path and name of their box template, filtered by
 * whichever search fields are filled in. The SQL is built by appending conditions, while every
 * parameter is always supplied. The query runs synchronously through the context, and its result
 * is wrapped in a completed task. The total row count is written back onto the search model before
 * any paging.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MySqlConnector;
using System.Linq;

namespace Zentato.Inspection.Repository
{
    public class TdevBoxRepository:RepositoryBase<TDEV_Box,string>, ITdevBoxRepository
    {
        public TdevBoxRepository(InspectionDbContext DbContext):base(DbContext)
        {

        }
        /// <summary>
        /// 获取箱控规格
        /// </summary>
        public Task<IEnumerable<TdevBoxViewModel>> GetConditionAsync(TdevBoxSearchModel searchModel)
        {
            // All five parameters are bound even when their condition is not appended. Name
            // filters are wrapped for LIKE, so a name of "A" becomes "%A%".
            var sqlParams = new MySqlParameter[]
          {
                new MySqlParameter("Status",searchModel.C_Status),
                new MySqlParameter("name","%"+searchModel.C_Name+"%"),
                new MySqlParameter("devName","%"+searchModel.C_DeviceName+"%"),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                new MySqlParameter("Id ",searchModel.C_ID),

          };
            // The derived table lets later filters use bare column names, and the outer C_Name is
            // the box's own name because the template name is aliased to C_BoxTempName.
            var sql = @"select * from (
select b.*,t.C_ImagePath,t.C_Name as C_BoxTempName  from TDEV_Box b LEFT JOIN TDEV_BoxTemplate t on (b.C_BoxTempCode=t.C_ID)
) tab  where 1=1";
            // With an explicit status only that status matches, otherwise rows with status '0' are
            // excluded.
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
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sql += " and C_StoreCode=@StoreCode ";
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sql += " and C_ID=@Id ";
            }
            if (!string.IsNullOrEmpty(searchModel.C_DeviceName))
            {
                // Keeps only boxes linked through TDEV_DevBox to a device store whose name
                // contains the given text.
                sql += " and C_ID in ( select b.C_BoxCode from TDEV_DevBox b LEFT JOIN TDEV_DevStore d on (b.C_DevStoreCode=d.C_ID) where d.C_Name like @devName) ";
            }
            sql += " order by I_Sort ";
            IEnumerable<TdevBoxViewModel> result = DbContext.Database.GetList<TdevBoxViewModel>(sql, sqlParams);
            // TotalCount is the number of matching rows before paging, so callers can size their
            // pager from it.
            searchModel.TotalCount = result.First() != null ? result.ToList().Count : 0;

            // A result holding a single null element is treated as no match, and the caller
            // receives a null sequence instead of an empty one.
            if (result.Count() == 1 && result.FirstOrDefault() == null)
            {
                result = null;
                return Task.FromResult(result);
            }
            // Paging is done in memory, so PageIndex 3 with PageSize 10 skips 20 rows and returns
            // rows 21 to 30.
            return Task.FromResult(searchModel.IsPagination ? result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize) : result);
        }
    }
}
