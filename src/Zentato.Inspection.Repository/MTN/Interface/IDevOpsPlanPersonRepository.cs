using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 设备维护计划人员仓储接口
    /// </summary>
    public interface IDevOpsPlanPersonRepository : IRepositoryBase<TmtnDevOpsPlanPerson>, IRepositoryBaseById<TmtnDevOpsPlanPerson, string>
    {
    }
}
