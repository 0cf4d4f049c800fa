/*
 * Declares the data contract for TMTN_DevOperateRecord rows keyed by Guid, adding one per-store
 * query that returns a single RepairStatistics result.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOperateRecordRepository : IRepositoryBase<TMTN_DevOperateRecord>, IRepositoryBaseById<TMTN_DevOperateRecord, Guid>
    {

        Task<RepairStatistics>  GetDevOpsStatisticsAsync(string storeCode);

    }
}
