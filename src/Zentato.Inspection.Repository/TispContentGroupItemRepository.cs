/*
 * Reads and deletes the items of an inspection content group using raw SQL with a bound group ID.
 * The read joins each item to its TISP_Content row for the name, remark and sort order. The delete
 * clears all items of a group at once. Both methods run their SQL synchronously and wrap the
 * result with Task.FromResult.
 */
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// Group items are found through G_ContentGroupCode, which holds the group's Guid.
    /// </summary>
    public class TispContentGroupItemRepository : RepositoryBase<TISP_ContentGroupItem, Guid>, ITispContentGroupItemRepository
    {
        public TispContentGroupItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 根据内容组id获取其巡检内容（按内容排序）
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public Task<IEnumerable<TispContentGroupItemViewModel>> GetContentGroupItemByGroupIdAsync(Guid groupId)
        {
            // The group Guid is bound as the Id parameter that the SQL refers to as @Id.
            MySqlParameter[] arrPara = {
                new MySqlParameter("Id", groupId)
            };
            // The inner join drops items whose content row is missing. The content's name and
            // remark are aliased as ContentName and ContentRemark to fill the view model, and rows
            // are ordered by the content's I_Sort, ascending.
            string sql = "SELECT B.*,H.C_Name AS ContentName,H.C_Remark AS ContentRemark FROM TISP_ContentGroupItem B INNER JOIN TISP_Content H ON H.C_ID = B.G_ContentCode WHERE B.G_ContentGroupCode = @Id ORDER BY H.I_Sort ASC";
            IEnumerable<TispContentGroupItemViewModel> data = DbContext.Database.SqlQuery<TispContentGroupItemViewModel>(sql, arrPara);
            // No await happens here; Task.FromResult wraps whatever SqlQuery returned.
            return Task.FromResult(data);
        }

        /// <summary>
        /// 根据内容组id删除
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public Task<int> DeleteByGroupIdAsync(Guid groupId)
        {
            MySqlParameter[] arrPara = {
                    new MySqlParameter("Id", groupId)
            };
            // Removes every item of the group, but not the group row itself or the referenced
            // content rows.
            string sql = "DELETE from TISP_ContentGroupItem WHERE G_ContentGroupCode = @Id";
            int result = DbContext.Database.ExecuteSqlNoQuery(sql, arrPara);
            // Passes ExecuteSqlNoQuery's raw result through unchanged, so the caller gets the
            // number itself rather than a success flag.
            return Task.FromResult(result);
        }
    }
}
