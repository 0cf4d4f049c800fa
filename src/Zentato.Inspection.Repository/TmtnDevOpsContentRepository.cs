using System;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// Repository for TMTN_DevOpsContent rows keyed by Guid.
    /// </summary>
    public class TmtnDevOpsContentRepository : RepositoryBase<TMTN_DevOpsContent, Guid>, ITmtnDevOpsContentRepository
    {
        public TmtnDevOpsContentRepository(InspectionDbContext DbContext)
             : base(DbContext)
        {
        }
    }
}
