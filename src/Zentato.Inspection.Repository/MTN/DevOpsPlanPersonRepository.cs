/*
 * Exposes TmtnDevOpsPlanPerson rows through the inherited RepositoryBase operations with string
 * keys; its only code is a constructor that forwards the context.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.MTN.Interface;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 设备维护计划人员仓储
    /// </summary>
    public class DevOpsPlanPersonRepository : RepositoryBase<TmtnDevOpsPlanPerson, string>, IDevOpsPlanPersonRepository
    {
        public DevOpsPlanPersonRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
