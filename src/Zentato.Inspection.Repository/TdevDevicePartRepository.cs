/*
 * Gives TDEV_DevicePart entities, keyed by Guid, the generic data access of RepositoryBase over
 * InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    public class TdevDevicePartRepository :  RepositoryBase<TDEV_DevicePart, Guid>, ITdevDevicePartRepository
    {
        public TdevDevicePartRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
    }
}
