using Zentato.Inspection.Model.Entities;
using System;

namespace Zentato.Inspection.Repository.Interface
{
    /// <summary>
    /// 任务组仓储接口
    /// </summary>
    public interface ITasksQzRepository : IRepositoryBase<TasksQz>, IRepositoryBaseById<TasksQz, Guid>
    {
    }
}
