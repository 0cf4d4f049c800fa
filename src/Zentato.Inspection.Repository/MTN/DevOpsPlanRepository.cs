/*
 * Serves TmtnDevOpsPlan rows through RepositoryBase with string keys; the constructor only
 * forwards the InspectionDbContext.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.MTN.Interface;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 设备维护计划仓储
    /// </summary>
    public class DevOpsPlanRepository : RepositoryBase<TmtnDevOpsPlan, string>, IDevOpsPlanRepository
    {
        public DevOpsPlanRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
