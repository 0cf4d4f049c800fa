using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 巡更维修单子项仓储实现
    /// </summary>
    public class TmtnRepairOrderRepositoryItemApp : RepositoryBase<TMTN_RepairOrderItemApp, string>, ITmtnRepairOrderItemAppRepository
    {
        public TmtnRepairOrderRepositoryItemApp(InspectionDbContext DbContext) : base(DbContext)
        {
        }
    }
}
