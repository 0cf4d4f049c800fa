using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 设备维护计划仓储接口
    /// </summary>
    public interface IDevOpsPlanRepository : IRepositoryBase<TmtnDevOpsPlan>, IRepositoryBaseById<TmtnDevOpsPlan, string>
    {
    }
}
