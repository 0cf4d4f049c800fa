/*
 * Repository for TDEV_DevicePart keyed by Guid; it declares nothing beyond inherited members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevicePartRepository : IRepositoryBase<TDEV_DevicePart>, IRepositoryBaseById<TDEV_DevicePart, Guid>
    {
    }
}
