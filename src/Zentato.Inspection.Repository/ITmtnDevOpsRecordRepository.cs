/*
 * Declares the data contract for TMTN_DevOpsRecord rows keyed by Guid. It adds search-model
 * queries for record details and for TMTN_DevOps rows, plus two item queries by record id: one
 * flat, and one returning the same item type grouped into nested lists.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRecordRepository : IRepositoryBase<TMTN_DevOpsRecord>, IRepositoryBaseById<TMTN_DevOpsRecord, Guid>
    {

        Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel);

        Task<IEnumerable<TmtnDevOpsDetailViewModel>> GetDevOpsAsync(TmtnDevOpsDetailSearchModel searchModel);

        /// <summary>
        /// Each inner list is one group of items; the outer list holds the groups for the given
        /// record id.
        /// </summary>
        Task<List<List<TmtnDevOpsRecordDetailWithImageViewModel>>> GetRecordItemsGroupByRecordIdAsync(string recordId);


        Task<IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel>> GetRecordItemsByRecordIdAsync(string recordId);


        Task<IEnumerable<TMTN_DevOps>> GetDevOpsList(TmtnDevOpsDetailSearchModel searchModel);

    }
}
