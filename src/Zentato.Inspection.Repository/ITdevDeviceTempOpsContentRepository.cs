/*
 * Repository for TDEV_DeviceTempOpsContent keyed by Guid; it declares nothing beyond inherited
 * members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTempOpsContentRepository : IRepositoryBase<TDEV_DeviceTempOpsContent>, IRepositoryBaseById<TDEV_DeviceTempOpsContent, Guid>
    {
    }
}
