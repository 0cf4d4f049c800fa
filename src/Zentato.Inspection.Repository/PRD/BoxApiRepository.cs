/*
 * Backs a device-facing API with direct queries on InspectionDbContext. It decides what privilege
 * a WeChat user has at a device, stores device data and alerts, and looks up devices, users and
 * alert configs. It also builds product views joined with SKU and store rows, and moves products
 * onto or off a device. Every method runs synchronously and returns an already-completed Task, so
 * awaiting it does no asynchronous I/O. Writes call SaveChanges at once and report success as
 * whether any row was affected.
 */
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Model.ViewModel.PRD;
using Zentato.Inspection.Repository.PRD.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.PRD
{
    public class BoxApiRepository : RepositoryBase<TSYS_User, Guid>, IBoxApiRepository
    {
        public BoxApiRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 获取用户权限信息
        /// </summary>
        /// <param name="openId"></param>
        /// <param name="deviceCode"></param>
        /// <returns></returns>
        public  Task<PrivModel> GetUserPriv(string openId,string deviceCode)
        {
            // Only the success path sets openId, so a failed check returns openId as constructed,
            // with type empty and status "false".
            PrivModel privModel = new PrivModel();
            // FirstOrDefault takes the first match if a WeChat ID or device code is duplicated; if
            // either the user or the device is missing, the method goes straight to the failure
            // result.
            var user =  DbContext.TSYS_User.Where(u => u.C_WechatID == openId).FirstOrDefault();
            var device = DbContext.TDEV_Device.Where(u => u.C_Code == deviceCode).FirstOrDefault();
            if (user!=null && device!=null)
            {
                // Only one role row of the user is checked, so a user holding several roles is
                // judged by whichever row the query returns first.
                var userRole = DbContext.TSYS_UserRole.Where(u => u.C_UserCode == user.C_UserID).FirstOrDefault();
                var storeOrg = DbContext.TPNT_StoreOrg.Where(u => u.C_OrgCode == user.C_OrgCode).FirstOrDefault();
                // The product is found through the device's C_ProductCode, and its store is then
                // compared with the store of the user's organisation.
                var product = DbContext.TPRD_Product.Where(u => u.C_Code.Equals(device.C_ProductCode)).FirstOrDefault();
                if (userRole != null && storeOrg != null && product != null)
                {
                    // Access needs the user's organisation store to equal the store owning the
                    // device's product; on a mismatch control falls through to the failure result.
                    if (storeOrg.C_StoreCode == product.C_StoreCode)
                    {
                        // The role must hold the privilege with module SYS_PRIV_MODULE_003 and
                        // type SYS_PRIV_TYPE_001 to get any access at all.
                        var priv = DbContext.TSYS_Priv.Where(u => u.C_Module == "SYS_PRIV_MODULE_003" && u.C_Type == "SYS_PRIV_TYPE_001").FirstOrDefault();
                        var rolePriv = DbContext.TSYS_RolePriv.Where(u => u.C_RoleCode.Equals(userRole.C_RoleCode) && u.C_PrivilegeCode == priv.C_Code).FirstOrDefault();
                        if (rolePriv != null)
                        {
                            // If the role also holds the type-002 privilege of the same module,
                            // the result is upgraded to type 002; otherwise it stays type 001.
                            // Both outcomes report status "true".
                            var priv2 = this.DbContext.TSYS_Priv.Where(u => u.C_Module == "SYS_PRIV_MODULE_003" && u.C_Type == "SYS_PRIV_TYPE_002").FirstOrDefault();
                            var rolePriv2 = this.DbContext.TSYS_RolePriv.Where(u => u.C_RoleCode.Equals(userRole.C_RoleCode) && u.C_PrivilegeCode == priv2.C_Code).FirstOrDefault();
                            if (rolePriv2 != null)
                            {
                                privModel.openId = openId;
                                privModel.type = "SYS_PRIV_TYPE_002";
                                privModel.status = "true";
                            }
                            else
                            {
                                privModel.openId = openId;
                                privModel.type = "SYS_PRIV_TYPE_001";
                                privModel.status = "true";
                            }
                            // This is the only successful return. A missing role, organisation or
                            // product, a store mismatch or a missing type-001 privilege all reach
                            // the failure result below.
                            return Task.FromResult(privModel);
                        }
                    }
                }
            }
            privModel.type = "";
            privModel.status = "false";
            return Task.FromResult(privModel);
        }

        /// <summary>
        /// 添加设备数据
        /// </summary>
        /// <param name="devData"></param>
        /// <returns></returns>
        public Task<bool> AddDevData(TDEV_DevData devData)
        {
            // The row is saved at once. True means SaveChanges affected at least one row, and that
            // count also includes any other changes this context was already tracking.
            this.DbContext.TDEV_DevData.Add(devData);
            var result = this.DbContext.SaveChanges();
            if (result > 0)
            {
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// 添加设备报警
        /// </summary>
        /// <param name="devAlert"></param>
        /// <returns></returns>
        public Task<bool> AddDevAlert(TDEV_DevAlert devAlert)
        {
            // Uses the same save-and-count pattern as AddDevData. A failing save throws from
            // SaveChanges and does not come back as false.
            this.DbContext.TDEV_DevAlert.Add(devAlert);
            var result = this.DbContext.SaveChanges();
            if (result > 0)
            {
                return Task.FromResult(true);
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <param name="C_MachineCode"></param>
        /// <returns></returns>
        public Task<TDEV_Device> GetDeviceInfo(string C_MachineCode)
        {
            // Matches on C_MachineCode, not C_Code. The completed task holds null when no device
            // has that machine code.
            var model = DbContext.TDEV_Device.Where(u => u.C_MachineCode == C_MachineCode).FirstOrDefault();
            return Task.FromResult(model);
        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <returns></returns>
        public Task<List<TDEV_Device>> GetAllDeviceInfo()
        {
            // Loads the whole device table into memory, with no filter or paging.
            return Task.FromResult(DbContext.TDEV_Device.ToList());
        }

        /// <summary>
        /// 获取所有用户信息
        /// </summary>
        /// <returns></returns>
        public  Task<List<TSYS_User>> GetAllUser()
        {
            // Returns every user row, whatever its C_Status. GetUserInfo, by contrast, filters on
            // status "1".
            return Task.FromResult(DbContext.TSYS_User.ToList());
        }

        /// <summary>
        /// 获取设备报警配置信息
        /// </summary>
        /// <param name="C_ConfigCode"></param>
        /// <returns></returns>
        public Task<TDEV_DevAlertConfig> GetDevAlertConfig(string C_ConfigCode)
        {
            // Holds null when no alert config has the given code.
            var model = DbContext.TDEV_DevAlertConfig.Where(u => u.C_Code == C_ConfigCode).FirstOrDefault();
            return Task.FromResult(model);
        }

        /// <summary>
        /// 获取所有产品信息
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public Task<List<ProductModel>> GetProductInfo(List<epcModel> models)
        {
            // Gets one entry per matched product that has both a SKU row and a store row; products
            // missing either are dropped without notice.
            var proList = new List<ProductModel>();
            // The request's QR codes become a Contains filter. Each product row is returned once,
            // however often its code is repeated, and codes with no product add nothing.
            var lstepc = models.Select(u => u.C_QRCode).ToList();
            var products = DbContext.TPRD_Product.Where(u => lstepc.Contains(u.C_QRCode)).ToList();
            if(products.Count > 0)
            {
                
                // Each matched product triggers two more lookups, so n products cost 1 + 2n
                // queries. For example, request codes A, A and B, where only A exists with SKU and
                // store, give a single ProductModel.
                foreach (var item in products)
                {
                    var productSku = DbContext.TPRD_ProdSKU.Where(u => u.C_SKUCode == item.C_SKUCode).FirstOrDefault();
                    var store = DbContext.TPNT_Store.Where(u => u.C_Code == item.C_StoreCode).FirstOrDefault();
                    if(productSku!=null && store != null)
                    {
                        // Copies the product-level fields first, then the SKU's descriptive and
                        // stock-limit fields, then only the store name. The SKU's C_TypeCode goes
                        // into TypeCode.
                        var pro = new ProductModel();
                        pro.C_QRCode = item.C_QRCode;
                        pro.C_SKUCode = item.C_SKUCode;
                        pro.C_StoreCode = item.C_StoreCode;
                        pro.C_DeviceCode = item.C_DeviceCode;
                        pro.D_ProdDate = item.D_ProdDate;
                        pro.D_ValiDate = item.D_ValiDate;
                        pro.C_ImageUrl = item.C_ImageUrl;
                        pro.D_LastISP = item.D_LastISP;
                        pro.I_IsAlarm = item.I_IsAlarm;
                        pro.C_AlarmMsg = item.C_AlarmMsg;
                        pro.I_Status = item.I_Status;
                        pro.C_CreateBy = item.C_CreateBy;
                        pro.D_CreateOn = item.D_CreateOn;
                        pro.C_Name = productSku.C_Name;
                        pro.C_Spec = productSku.C_Spec;
                        pro.C_Brand = productSku.C_Brand;
                        pro.C_Vender = productSku.C_Vender;
                        pro.C_ProdArea = productSku.C_ProdArea;
                        pro.C_Unit = productSku.C_Unit;
                        pro.C_ImagePath = productSku.C_ImagePath;
                        pro.C_IconPath = productSku.C_IconPath;
                        pro.I_MinStock = productSku.I_MinStock;
                        pro.I_ValiDays = productSku.I_ValiDays;
                        pro.I_AlarmDays = productSku.I_AlarmDays;
                        pro.TypeCode = productSku.C_TypeCode;
                        pro.C_Status = productSku.C_Status;
                        pro.C_StoreName = store.C_Name;
                        proList.Add(pro);
                    }
                }
            }
            return Task.FromResult(proList);
        }

        /// <summary>
        /// 获取设备上的产品信息
        /// </summary>
        /// <param name="c_DeviceCode"></param>
        /// <returns></returns>
        public Task<List<ProductModel>> GetDevProductInfo(string c_DeviceCode)
        {
            // Builds the same projection as GetProductInfo, but selects products by device code
            // and keeps only those whose I_Status is 2, a value UpOffRackProduct can write from a
            // request.
            var proList = new List<ProductModel>();
            var products = DbContext.TPRD_Product.Where(u => u.C_DeviceCode == c_DeviceCode && u.I_Status == 2).ToList();
            if (products.Count > 0)
            {

                foreach (var item in products)
                {
                    // Products lacking a SKU or store row are skipped, so the list may be shorter
                    // than the number of products found on the device.
                    var productSku = DbContext.TPRD_ProdSKU.Where(u => u.C_SKUCode == item.C_SKUCode).FirstOrDefault();
                    var store = DbContext.TPNT_Store.Where(u => u.C_Code == item.C_StoreCode).FirstOrDefault();
                    if (productSku != null && store != null)
                    {
                        var pro = new ProductModel();
                        pro.C_QRCode = item.C_QRCode;
                        pro.C_SKUCode = item.C_SKUCode;
                        pro.C_StoreCode = item.C_StoreCode;
                        pro.C_DeviceCode = item.C_DeviceCode;
                        pro.D_ProdDate = item.D_ProdDate;
                        pro.D_ValiDate = item.D_ValiDate;
                        pro.C_ImageUrl = item.C_ImageUrl;
                        pro.D_LastISP = item.D_LastISP;
                        pro.I_IsAlarm = item.I_IsAlarm;
                        pro.C_AlarmMsg = item.C_AlarmMsg;
                        pro.I_Status = item.I_Status;
                        pro.C_CreateBy = item.C_CreateBy;
                        pro.D_CreateOn = item.D_CreateOn;
                        pro.C_Name = productSku.C_Name;
                        pro.C_Spec = productSku.C_Spec;
                        pro.C_Brand = productSku.C_Brand;
                        pro.C_Vender = productSku.C_Vender;
                        pro.C_ProdArea = productSku.C_ProdArea;
                        pro.C_Unit = productSku.C_Unit;
                        pro.C_ImagePath = productSku.C_ImagePath;
                        pro.C_IconPath = productSku.C_IconPath;
                        pro.I_MinStock = productSku.I_MinStock;
                        pro.I_ValiDays = productSku.I_ValiDays;
                        pro.I_AlarmDays = productSku.I_AlarmDays;
                        pro.TypeCode = productSku.C_TypeCode;
                        pro.C_Status = productSku.C_Status;
                        pro.C_StoreName = store.C_Name;
                        proList.Add(pro);
                    }
                }
            }
            return Task.FromResult(proList);
        }

        /// <summary>
        /// 上、下架产品
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Task<bool> UpOffRackProduct(ProductInfoModel model)
        {
            // Collects the QR codes in the request. Every database product whose code matches is
            // updated in the loop; codes with no product are ignored.
            var lstepc = model.goods.Select(u => u.C_QRCode).ToList();
            var products = DbContext.TPRD_Product.Where(u => lstepc.Contains(u.C_QRCode)).ToList();
            foreach (var item in products)
            {
                // Each matched product is given model.C_DeviceCode whatever status it receives, so
                // the device code is overwritten both when a product is put on and when it is
                // taken off.
                item.C_DeviceCode = model.C_DeviceCode;
                // The status comes from the first goods entry with the same QR code, so if the
                // request lists a code twice, the first entry's status wins.
                item.I_Status = model.goods.Where(u => u.C_QRCode == item.C_QRCode).FirstOrDefault().I_Status;
                item.C_LastUpdatedBy = model.C_CreateBy;
                // Records local server time from DateTime.Now.
                item.D_LastUpdatedOn = DateTime.Now;
            }
            // Every matched product at least gets a new update time. False therefore comes back
            // only when no product matched the codes and the context had nothing else pending.
            var count = DbContext.SaveChanges();
            if (count > 0)
            {
                return Task.FromResult(true);
            }
            else
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// 根据用户ID获取用户信息
        /// </summary>
        /// <param name="openid"></param>
        /// <returns></returns>
        public Task<UserModel> GetUserInfo(string openid)
        {
            // Only users with C_Status "1" are found; any other status, or an unknown WeChat ID,
            // gives a completed task holding null.
            var model = DbContext.TSYS_User.Where(u => u.C_WechatID == openid && u.C_Status == "1").FirstOrDefault();
            if (model == null)
            {
                return Task.FromResult<UserModel>(null);
            }
            // Copies the user fields one by one, with the entity's D_BirthDay going into
            // D_Birthday. Properties not assigned here keep the defaults of UserModel.
            var userModel = new UserModel();
            userModel.C_UserID = model.C_UserID;
            userModel.C_UserName = model.C_UserName;
            userModel.I_Render = model.I_Render;
            userModel.D_Birthday = model.D_BirthDay;
            userModel.C_Post = model.C_Post;
            userModel.C_ProgramID = model.C_ProgramID;
            userModel.C_OrgCode = model.C_OrgCode;
            userModel.C_IDNum = model.C_IDNum;
            userModel.C_Address = model.C_Address;
            userModel.C_Email = model.C_Email;
            userModel.C_ImagePath = model.C_ImagePath;
            userModel.C_Mobile = model.C_Mobile;
            userModel.C_Phone = model.C_Phone;
            userModel.C_Status = model.C_Status;
            return Task.FromResult(userModel);
        }
    }
}
