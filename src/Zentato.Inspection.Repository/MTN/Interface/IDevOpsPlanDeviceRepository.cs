using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 设备维护计划-设备仓储接口
    /// </summary>
    public interface IDevOpsPlanDeviceRepository : IRepositoryBase<TmtnDevOpsPlanDevice>, IRepositoryBaseById<TmtnDevOpsPlanDevice, string>
    {
    }
}
