/*
 * Provides the generic repository operations for login entities keyed by string, adding nothing
 * beyond the base class.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.SYS.Interface;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS
{
    public class sysLoginRepository : RepositoryBase<TSYS_Login, string>, IsysLoginRepository
    {
        public sysLoginRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
