/*
 * Binds the maintenance-plan content entity TmtnDevOpsPlanContent to RepositoryBase with string
 * keys, and adds no members beyond its constructor.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.MTN.Interface;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 设备维护计划-设备内容仓储
    /// </summary>
    public class DevOpsPlanDeviceContentRepository : RepositoryBase<TmtnDevOpsPlanContent, string>, IDevOpsPlanDeviceContentRepository
    {
        public DevOpsPlanDeviceContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
