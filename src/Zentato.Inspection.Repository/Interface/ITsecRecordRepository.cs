/*
 * Repository contract for TSEC_Record entities keyed by Guid, adding nothing beyond its two
 * generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsecRecordRepository : IRepositoryBase<TSEC_Record>, IRepositoryBaseById<TSEC_Record, Guid>
    {
    }
}
