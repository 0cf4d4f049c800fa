/*
 * Declares the data contract for TMTN_DevOpsRecordApp rows keyed by string, adding a delete by
 * record item Guid that returns an int.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRecordAppRepository : IRepositoryBase<TMTN_DevOpsRecordApp> , IRepositoryBaseById<TMTN_DevOpsRecordApp, string>
    {
        Task<int> DeleteByRecordItemIdAsync(System.Guid recordItemId);

    }
}
