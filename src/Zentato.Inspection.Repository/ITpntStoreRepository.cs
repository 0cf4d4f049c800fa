/*
 * Declares the data contract for TPNT_Store rows keyed by Guid. It adds a synchronous list of
 * TPNT_Type values and a store lookup by code.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITpntStoreRepository : IRepositoryBase<TPNT_Store>, IRepositoryBaseById<TPNT_Store, Guid>
    {
        IList<TPNT_Type> GetAllPntType();

        Task<TpntStoreViewModel> GetStoreByCodeAsync(string code);

    }
}
