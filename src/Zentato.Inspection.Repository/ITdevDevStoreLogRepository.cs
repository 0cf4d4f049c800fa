/*
 * Repository for TDEV_DevStoreLog keyed by Guid; it declares nothing beyond inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreLogRepository : IRepositoryBase<TDEV_DevStoreLog>, IRepositoryBaseById<TDEV_DevStoreLog, Guid>
    {
    }
}
