/*
 * Declares the data contract for TDEV_Hand rows keyed by Guid, adding one filtered query that
 * dev_HandRepository implements with raw SQL.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_HandRepository : IRepositoryBase<TDEV_Hand>, IRepositoryBaseById<TDEV_Hand, Guid>
    {
        Task<IEnumerable<devHandViewModel>> GetConditionAsync(TdevHandSearchModel searchModel);
    }
}
