/*
 * Repository contract whose generic base entity is TSYS_User keyed by Guid, although most of its
 * methods handle other tables. They cover devices and their data, alerts and alert configs,
 * products and user lookups. Every member is asynchronous, and the write methods report success as
 * a bool.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Model.ViewModel.PRD;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.PRD.Interface
{
    public interface IBoxApiRepository : IRepositoryBase<TSYS_User>, IRepositoryBaseById<TSYS_User, Guid>
    {
        /// <summary>
        /// Looks up privileges for a user, identified by open ID, on one device.
        /// </summary>
        Task<PrivModel> GetUserPriv(string openId, string deviceCode);

        Task<bool> AddDevData(TDEV_DevData devData);

        Task<bool> AddDevAlert(TDEV_DevAlert devAlert);

        /// <summary>
        /// Device lookup by machine code; GetAllDeviceInfo below returns every device as a list.
        /// </summary>
        Task<TDEV_Device> GetDeviceInfo(string C_MachineCode);

        Task<List<TDEV_Device>> GetAllDeviceInfo();

        Task<List<TSYS_User>> GetAllUser();

        Task<TDEV_DevAlertConfig> GetDevAlertConfig(string C_ConfigCode);

        /// <summary>
        /// Takes a list of epcModel values and returns the product models they resolve to, as a
        /// list.
        /// </summary>
        Task<List<ProductModel>> GetProductInfo(List<epcModel> models);

        Task<List<ProductModel>> GetDevProductInfo(string c_DeviceCode);

        /// <summary>
        /// Takes one ProductInfoModel and reports the result of the rack change as a bool.
        /// </summary>
        Task<bool> UpOffRackProduct(ProductInfoModel model);

        /// <summary>
        /// User lookup by open ID that returns a UserModel rather than the TSYS_User entity.
        /// </summary>
        Task<UserModel> GetUserInfo(string openid);
    }
}
