/*
 * Repository for TMTN_RepairOrderItem entities keyed by Guid that declares no members of its own,
 * so all its operations come from RepositoryBase over the injected context.
 */
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// TmtnRepairOrderItem仓储接口实现
    /// </summary> 
    public class TmtnRepairOrderItemRepository : RepositoryBase<TMTN_RepairOrderItem, Guid>, ITmtnRepairOrderItemRepository
    {
        public TmtnRepairOrderItemRepository(InspectionDbContext DbContext)
             : base(DbContext)
        {
        }
    }
}
