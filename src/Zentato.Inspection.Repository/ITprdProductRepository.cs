/*
 * Declares the data contract for TPRD_Product rows keyed by Guid. It adds single and per-store
 * queries for alert and validity-date products, and a synchronous device-by-area query. It also
 * adds a product lookup by QR code within a store, and a search-model query for products with
 * their device data.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface ITprdProductRepository : IRepositoryBase<TPRD_Product>, IRepositoryBaseById<TPRD_Product, Guid>
    {

        Task<TprdProductViewModel> GetAlertProductByCodeAsync(Guid code);

        Task<TprdProductViewModel> GetValiDateProductByCodeAsync(Guid code);

        Task<IEnumerable<TprdProductViewModel>> GetAlertProductsByAsync(string storeCode);

        Task<IEnumerable<TprdProductViewModel>> GetValiDateProductsByAsync(string storeCode);
        /// <summary>
        /// Unlike the other queries here, this one is synchronous and returns IEnumerable directly.
        /// </summary>
        IEnumerable<TprdDeviceByAreaViewModel> GetDeviceByAreaCode(TprdDeviceByAreaSearchModel searchModel);


        Task<TprdProductViewModel> GetProductByQRCodeAsync(string QRCode,string storeCode);
        Task<IEnumerable<AllProductWithDevViewModel>> GetProductWithDataByAsync(TprdProductWithDataSearchModel searchModel);
    }
}
