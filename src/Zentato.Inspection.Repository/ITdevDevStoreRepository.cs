/*
 * Declares the data contract for TDEV_DevStore rows keyed by string. It adds a detail lookup by QR
 * code within a store, a user lookup by device-store id and role name, and a status update
 * returning an int. It also adds two queries that share the same search model, license type code
 * and user id.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreRepository : IRepositoryBase<TDEV_DevStore>, IRepositoryBaseById<TDEV_DevStore, string>
    {
        Task<TdevDevStoreDetailViewModel> GetDevStoreByQRCodeAsync(string qRCode,string storeCode);
        Task<TsysUserViewModel> GetUserByDevStoreIdAndRoleNameAsync(string devStoreId,string roleName);
        Task<int> UpdateDevStoreStatus(string devId, string status);

        /// <summary>
        /// Takes the same three arguments as GetDevStoreStatusCount, which returns counts grouped
        /// by status rather than rows.
        /// </summary>
        Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TdevDevStoreSearchModel searchModel,string userLicenseTypeCode,string ApiUserId);

        Task<IEnumerable<DevStoreStatusGroup>> GetDevStoreStatusCount(TdevDevStoreSearchModel searchModel, string userLicenseTypeCode, string ApiUserId);
      }
}
