/*
 * Declares the data contract for TPNT_StoreOrg links keyed by Guid. It adds a delete by org Guid
 * and store code that reports a bool, and store lookups for all stores or by search model. It also
 * adds an organisation lookup by store code, so callers can navigate the link both ways.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITpntStoreOrgRepository : IRepositoryBase<TPNT_StoreOrg>, IRepositoryBaseById<TPNT_StoreOrg, Guid>
    {
        Task<bool> DeleteByOrgStoreCodeAsync(Guid orgCode, string storeCode);

        Task<IEnumerable<TpntStoreViewModel>> GetAllStoresAsync();
        Task<IEnumerable<TpntStoreViewModel>> GetStoresByOrgCodeAsync(TpntStoreSearchModel searchModel);

        Task<IEnumerable<TsysOrganizeViewModel>> GetOrgsByStoreCodeAsync(string storeCode);

    }
}
