using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 维修单子项仓储接口
    /// </summary>
    public interface ITmtnRepairOrderItemRepository : IRepositoryBase<TMTN_RepairOrderItem>, IRepositoryBaseById<TMTN_RepairOrderItem, Guid>
    {
    }
}
