/*
 * Box-migration repository contract: base operations and string-keyed lookup of
 * TDEV_DevBoxMigrate, plus a filtered query that returns migration view models.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_DevBoxMigrateRepository : IRepositoryBase<TDEV_DevBoxMigrate>, IRepositoryBaseById<TDEV_DevBoxMigrate, string>
    {
       Task<IEnumerable<dev_DevBoxMigrateModel>> GetConditionAsync(dev_DevBoxMigrateSearchModel searchModel);

    }
}
