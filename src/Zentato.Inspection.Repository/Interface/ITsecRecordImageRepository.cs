/*
 * Repository contract for TISP_SecurityImage entities keyed by Guid, adding nothing beyond its two
 * generic base interfaces.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsecRecordImageRepository : IRepositoryBase<TISP_SecurityImage>, IRepositoryBaseById<TISP_SecurityImage, Guid>
    {
    }
}
