/*
 * Repository contract for TPRD_Log entities keyed by Guid, adding nothing beyond its two generic
 * base interfaces.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITprdLogRepository : IRepositoryBase<TPRD_Log>, IRepositoryBaseById<TPRD_Log, Guid>
    {
    }
}
