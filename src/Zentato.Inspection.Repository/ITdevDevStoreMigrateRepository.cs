/*
 * Declares the data contract for TDEV_DevStoreMigrate rows keyed by string, adding one
 * search-model query that returns migration view models through GetDevStoreMigrateList.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreMigrateRepository : IRepositoryBase<TDEV_DevStoreMigrate>, IRepositoryBaseById<TDEV_DevStoreMigrate, string>
    {
         Task<IEnumerable<TdevDevStoreMigrateViewModel>> GetDevStoreMigrateList(TdevDevStoreMigrateSearchModel searchModel);

    }
}
