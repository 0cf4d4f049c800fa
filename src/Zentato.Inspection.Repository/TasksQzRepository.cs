/*
 * Gives TasksQz entities keyed by Guid their data access by inheriting RepositoryBase, adding no
 * members of its own.
 */
using Zentato.Inspection.Model.Entities;
using System;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 任务组 物理类实现
    /// </summary>
    public class TasksQzRepository : RepositoryBase<TasksQz, Guid>, ITasksQzRepository
    {
        /// <summary>
        /// Passes the injected context unchanged to RepositoryBase.
        /// </summary>
        public TasksQzRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
