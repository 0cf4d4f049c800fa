/*
 * Gives data access to repair order item attachment records keyed by string; all of its behavior
 * comes from the shared repository base over InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 巡更维修单子项附件仓储实现
    /// </summary>
    public class TmtnRepairOrderItemAppRepository : RepositoryBase<TMTN_RepairOrderItemApp, string>, ITmtnRepairOrderItemAppRepository
    {
        public TmtnRepairOrderItemAppRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }
    }
}
