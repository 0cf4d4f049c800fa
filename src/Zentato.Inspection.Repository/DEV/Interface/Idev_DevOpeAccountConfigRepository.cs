/*
 * Repository contract for TDEV_DevOpeAccountConfig, with base operations and lookup by a Guid key.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_DevOpeAccountConfigRepository : IRepositoryBase<TDEV_DevOpeAccountConfig>, IRepositoryBaseById<TDEV_DevOpeAccountConfig, Guid>
    {
    }
}
