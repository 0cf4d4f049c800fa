/*
 * Repository for TDEV_DeviceTempArchives keyed by Guid; it declares nothing beyond inherited
 * members.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTempArchivesRepository : IRepositoryBase<TDEV_DeviceTempArchives>, IRepositoryBaseById<TDEV_DeviceTempArchives, Guid>
    {
    }
}
