/*
 * Declares the data contract for TDEV_DeviceTemplate rows keyed by Guid, adding one query that
 * returns the templates as TdevDeviceTemplateTree items.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTemplateRepository : IRepositoryBase<TDEV_DeviceTemplate>, IRepositoryBaseById<TDEV_DeviceTemplate, System.Guid>
    {
        Task<IEnumerable<TdevDeviceTemplateTree>> GetDeviceTemplateTreeAsync();

    }
}
