/*
 * Declares the data contract for TISP_ContentGroupItem rows keyed by Guid. It adds a query by
 * group Guid returning view models, and a delete by the same group id that returns an int.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITispContentGroupItemRepository : IRepositoryBase<TISP_ContentGroupItem>, IRepositoryBaseById<TISP_ContentGroupItem,Guid>
    {

        Task<IEnumerable<TispContentGroupItemViewModel>> GetContentGroupItemByGroupIdAsync(Guid groupId);

        Task<int> DeleteByGroupIdAsync(Guid groupId);
    }
}
