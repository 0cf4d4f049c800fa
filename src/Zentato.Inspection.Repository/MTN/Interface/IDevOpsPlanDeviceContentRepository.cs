using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 设备维护计划-设备内容仓储接口
    /// </summary>
    public interface IDevOpsPlanDeviceContentRepository : IRepositoryBase<TmtnDevOpsPlanContent>, IRepositoryBaseById<TmtnDevOpsPlanContent, string>
    {
    }
}
