using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.Interface
{
    /// <summary>
    /// 维修单子项附件仓储接口
    /// </summary>
    public interface ITmtnRepairOrderItemAppRepository : IRepositoryBase<TMTN_RepairOrderItemApp>, IRepositoryBaseById<TMTN_RepairOrderItemApp, string>
    {
    }
}
