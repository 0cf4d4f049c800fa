/*
 * Reads products of a store from MySQL, each combined with its SKU details and, in one method,
 * with today's device readings and alerts or with the devices linked to them. Two methods use
 * joined views (raw SQL in one, LINQ in the other). Both group the joined rows back to one entry
 * per product or per device in memory. The remaining lookups share one fixed SELECT that ends in
 * WHERE, to which each appends a condition and passes its values as MySqlParameter objects. Every
 * Task is built with Task.FromResult, so all the work runs synchronously before the caller awaits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using MySqlConnector;

namespace Zentato.Inspection.Repository
{
    public class TprdProductRepository : RepositoryBase<TPRD_Product, Guid>, ITprdProductRepository
    {
        public TprdProductRepository(InspectionDbContext dbContext)
           : base(dbContext)
        {

        }
        public Task<IEnumerable<AllProductWithDevViewModel>> GetProductWithDataByAsync(TprdProductWithDataSearchModel searchModel)
        {
            // Subqueries C and D keep, for each device and config, only today's latest reading or
            // alert. Both join on device code alone, so each product row is multiplied: a device
            // with 3 data configs and 2 alert configs yields 6 rows for that product.
            var sql = @"SELECT A.*,C.DevDataConfigName,C.C_Value AS DevDataValue,C.D_CreateOn AS DevDataTime,B.C_Name AS DevName,B.C_MachineCode AS DevMachineCode, D.DevAlertConfigName,D.C_Value AS DevAlertValue,D.D_CreateOn AS DevAlertTime,
E.C_Name,
E.C_Spec,
E.C_Brand,
E.C_Vender,
E.C_ProdArea
FROM TPRD_Product A 
LEFT JOIN TDEV_Device B ON B.C_Code = A.C_DeviceCode AND B.C_Status = '1'
LEFT JOIN (
SELECT C.*,D.C_Name AS DevDataConfigName ,D.C_Code AS DevDataConfigCode FROM  TDEV_DevDataConfig D 
LEFT JOIN TDEV_DevData C ON D.C_Code = C.C_ConfigCode AND DATE_FORMAT(C.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) AND C.D_CreateOn = (SELECT MAX(D_CreateOn) FROM TDEV_DevData WHERE C_DeviceCode = C.C_DeviceCode AND C_ConfigCode = C.C_ConfigCode) GROUP BY C.C_DeviceCode , C.C_ConfigCode ORDER BY C.D_CreateOn desc
)C ON A.C_DeviceCode = C.C_DeviceCode
LEFT JOIN (
SELECT C.*,D.C_Name AS DevAlertConfigName ,D.C_Code AS DevAlertConfigCode FROM  TDEV_DevAlertConfig D 
LEFT JOIN TDEV_DevAlert C ON D.C_Code = C.C_ConfigCode AND DATE_FORMAT(C.D_CreateOn,'%Y-%m-%d') = DATE_SUB(curdate(),INTERVAL 0 DAY) AND C.D_CreateOn = (SELECT MAX(D_CreateOn) FROM TDEV_DevAlert WHERE C_DeviceCode = C.C_DeviceCode AND C_ConfigCode = C.C_ConfigCode) GROUP BY C.C_DeviceCode , C.C_ConfigCode ORDER BY C.D_CreateOn desc
)D ON A.C_DeviceCode = D.C_DeviceCode
LEFT JOIN TPRD_ProdSKU E
ON E.C_SKUCode = A.C_SKUCode";
            // Filters by store, and by area only when one is given; an empty C_AreaCode matches
            // every area of the store.
            var viewModel = DbContext.Database.SqlQuery<TprdProductWithDataViewModel>(sql, null).Where(c => c.C_StoreCode == searchModel.C_StoreCode && (string.IsNullOrEmpty(searchModel.C_AreaCode) || c.C_AreaCode == searchModel.C_AreaCode));
            // When nothing matches, the task yields null rather than an empty sequence, so callers
            // must check for null.
            if (viewModel == null || !viewModel.Any())
            {
                return Task.FromResult<IEnumerable<AllProductWithDevViewModel>>(null);
            }
            else
            {
                // Folds the multiplied rows back to one entry per product code. Product and SKU
                // fields come from the group's first row, and DevDatas holds one entry per joined
                // row; for the 6-row example above that is 6 entries.
                var result = viewModel.GroupBy(b => b.C_Code)
                .Select(g => new AllProductWithDevViewModel
                {
                    C_Code = g.First().C_Code,
                    C_StoreCode = g.First().C_StoreCode,
                    C_AreaCode = g.First().C_AreaCode,
                      F_Map_X = g.First().F_Map_X,
                                F_Map_Y = g.First().F_Map_Y,
                    C_SKUCode = g.First().C_SKUCode,
                    C_DeviceCode = g.First().C_DeviceCode,
                    C_SpotCode = g.First().C_SpotCode,
                    D_ProdDate = g.First().D_ProdDate,
                    D_ValiDate = g.First().D_ValiDate,
                    C_ImageUrl = g.First().C_ImageUrl,
                    D_LastISP = g.First().D_LastISP,
                    I_IsAlarm = g.First().I_IsAlarm,
                    C_AlarmMsg = g.First().C_AlarmMsg,
                    I_Sort = g.First().I_Sort,
                    C_QRCode = g.First().C_QRCode,
                    C_Remark = g.First().C_Remark,
                    C_CreateBy = g.First().C_CreateBy,
                    D_CreateOn = g.First().D_CreateOn,
                    C_LastUpdatedBy = g.First().C_LastUpdatedBy,
                    D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                    I_Status = g.First().I_Status,
                    C_Name = g.First().C_Name,
                    C_Spec = g.First().C_Spec,
                    C_Brand = g.First().C_Brand,
                    C_Vender = g.First().C_Vender,
                     C_ProdArea = g.First().C_ProdArea,
                    DevDatas = g.Select(c => new DevData
                    {
                        DevDataConfigName = c.DevDataConfigName,
                        DevDataValue = c.DevDataValue,
                        DevDataTime = c.DevDataTime,
                        DevName = c.DevName,
                        DevMachineCode = c.DevMachineCode,
                        DevAlertConfigName = c.DevAlertConfigName,
                        DevAlertValue = c.DevAlertValue,
                        DevAlertTime = c.DevAlertTime
                    })
                });
                // Paging runs after grouping, so it counts products, not joined rows. PageIndex is
                // 1-based: PageIndex 3 with PageSize 20 skips 40 and takes 20.
                if (searchModel.IsPagination)
                    result = result.Skip((searchModel.PageIndex - 1) * searchModel.PageSize).Take(searchModel.PageSize);
                return Task.FromResult<IEnumerable<AllProductWithDevViewModel>>(result);
            }

        }

        /// <summary>
        /// Lists the devices linked to products of a store, optionally within one area. The inner
        /// join drops products whose device code matches no device. Unlike the SQL above, it does
        /// not filter on device status.
        /// </summary>
        public IEnumerable<TprdDeviceByAreaViewModel> GetDeviceByAreaCode(TprdDeviceByAreaSearchModel searchModel)
        {
            var devices = DbContext.TDEV_Device;
            var products = DbContext.TPRD_Product;
            // The key selectors are expressions, so the join stays on IQueryable and can be
            // translated to SQL.
            Expression<Func<TDEV_Device, string>> deviceKey = b => b.C_Code;
            Expression<Func<TPRD_Product, string>> productKey = a => a.C_DeviceCode;
            var rows = devices.Join(products, deviceKey, productKey, (b, a) => new { b, a })
                .Where(h => h.a.C_StoreCode == searchModel.C_StoreCode && (string.IsNullOrEmpty(searchModel.C_AreaCode)? true : h.a.C_AreaCode == searchModel.C_AreaCode))
                .Select(h => new TprdDeviceByAreaViewModel
                {
                    DeviceCode = h.a.C_DeviceCode,
                    I_Status = h.a.I_Status,
                    DeviceName = h.b.C_Name,
                    DeviceMachineCode = h.b.C_MachineCode,
                    DeviceStatus = h.b.C_Status
                }); var groups = rows.ToList().GroupBy(c => c.DeviceCode);
            // A device linked to several products appears once per product, so rows are grouped in
            // memory after ToList. The first row wins, which means I_Status is taken from one of
            // those products.
            return groups.Select(h => new TprdDeviceByAreaViewModel
            {
                DeviceCode = h.First().DeviceCode,
                I_Status = h.First().I_Status,
                DeviceName = h.First().DeviceName,
                DeviceMachineCode = h.First().DeviceMachineCode,
                DeviceStatus = h.First().DeviceStatus
            });
        }

        /// <summary>
        /// The text ends in WHERE, so every caller must append a non-empty condition, or the
        /// statement is incomplete.
        /// </summary>
        private const string ProductSql = "SELECT A.*,E.C_Name,E.C_Spec,E.C_Brand,E.C_Vender,E.C_ProdArea FROM TPRD_Product A LEFT JOIN TPRD_ProdSKU E ON E.C_SKUCode = A.C_SKUCode WHERE ";
        private const string AlertSql = "A.I_IsAlarm = 1";
        /// <summary>
        /// Matches expired products and those due within the SKU's alarm days. For example, a
        /// product valid for 5 more days with I_AlarmDays 7 gives 5 &lt;= 7 and matches, and a past
        /// date gives a negative difference. A NULL I_AlarmDays or a missing SKU makes the
        /// comparison NULL, so the row does not match.
        /// </summary>
        private const string ValiDateSql = "DATEDIFF(A.D_ValiDate,CURDATE()) <= E.I_AlarmDays";

        /// <summary>
        /// 按条件获取产品（含SKU信息）
        /// </summary>
        private IEnumerable<TprdProductViewModel> GetProducts(string where, params MySqlParameter[] ps)
        {
            // Only constant fragments are concatenated into the statement. Values reach it through
            // the parameters, whose names must match the @ names used in the fragment.
            return DbContext.Database.SqlQuery<TprdProductViewModel>(ProductSql + where, ps);
        }

        /// <summary>
        /// 获取报警产品
        /// </summary>
        public Task<TprdProductViewModel> GetAlertProductByCodeAsync(Guid code)
        {
            // Yields null when the code is unknown or the product is not flagged as alarmed.
            return Task.FromResult(GetProducts(AlertSql + " AND A.C_Code = @code", new MySqlParameter("code", code)).FirstOrDefault());
        }

        /// <summary>
        /// 获取已过期或临近有效期（SKU报警天数内）的产品
        /// </summary>
        public Task<TprdProductViewModel> GetValiDateProductByCodeAsync(Guid code)
        {
            // Yields null when the code is unknown or the product is not yet within its alert
            // window.
            return Task.FromResult(GetProducts(ValiDateSql + " AND A.C_Code = @code", new MySqlParameter("code", code)).FirstOrDefault());
        }

        /// <summary>
        /// 获取网点的报警产品
        /// </summary>
        public Task<IEnumerable<TprdProductViewModel>> GetAlertProductsByAsync(string storeCode)
        {
            // Returns every alarmed product of the store. An empty sequence means there are none.
            return Task.FromResult(GetProducts(AlertSql + " AND A.C_StoreCode = @storeCode", new MySqlParameter("storeCode", storeCode)));
        }

        /// <summary>
        /// 获取网点已过期或临近有效期的产品
        /// </summary>
        public Task<IEnumerable<TprdProductViewModel>> GetValiDateProductsByAsync(string storeCode)
        {
            // Returns every product of the store that has expired or falls within its SKU's alarm
            // days.
            return Task.FromResult(GetProducts(ValiDateSql + " AND A.C_StoreCode = @storeCode", new MySqlParameter("storeCode", storeCode)));
        }

        /// <summary>
        /// 根据二维码获取网点的产品
        /// </summary>
        public Task<TprdProductViewModel> GetProductByQRCodeAsync(string QRCode, string storeCode)
        {
            // Requires both the QR code and the store to match, so the same QR code in another
            // store is not found. No alert filter is applied here.
            return Task.FromResult(GetProducts("A.C_QRCode = @QRCode AND A.C_StoreCode = @storeCode", new MySqlParameter("QRCode", QRCode), new MySqlParameter("storeCode", storeCode)).FirstOrDefault());
        }
    }
}
