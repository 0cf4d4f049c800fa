using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 运维内容仓储接口
    /// </summary>
    public interface ITmtnDevOpsContentRepository : IRepositoryBase<TMTN_DevOpsContent>, IRepositoryBaseById<TMTN_DevOpsContent, Guid>
    {
    }
}
