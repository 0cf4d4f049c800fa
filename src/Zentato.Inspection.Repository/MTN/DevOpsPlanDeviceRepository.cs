/*
 * Gives TmtnDevOpsPlanDevice rows string-keyed data access by passing the injected
 * InspectionDbContext to RepositoryBase, with nothing defined beyond that.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.MTN.Interface;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 设备维护计划-设备仓储
    /// </summary>
    public class DevOpsPlanDeviceRepository : RepositoryBase<TmtnDevOpsPlanDevice, string>, IDevOpsPlanDeviceRepository
    {
        public DevOpsPlanDeviceRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }
    }
}
