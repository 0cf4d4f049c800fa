/*
 * Repository contract for TISP_SecurityItem entities keyed by Guid that adds two asynchronous
 * reads. Both return view models rather than entities, so callers get display-ready rows.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsecRecordItemRepository : IRepositoryBase<TISP_SecurityItem>, IRepositoryBaseById<TISP_SecurityItem, Guid>
    {
        /// <summary>
        /// Filtered list whose criteria come from the search model.
        /// </summary>
        Task<IEnumerable<TsecRecordItemDetailViewModel>> GetSecurityRecordItemsAsync(TsecRecordItemsSearchModel searchModel);

        /// <summary>
        /// Returns a sequence rather than a single item, so one record ID can yield several
        /// item-with-images view models.
        /// </summary>
        Task<IEnumerable<TsecRecordItemWithImagesViewModel>> GetSecurityRecordItemByIdAsync(Guid recordId);
    }
}
