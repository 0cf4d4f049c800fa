/*
 * Integration tests for the store, product, box API, security-inspection and base-data
 * repositories, each run against a real database reached through the shared DbFixture. Every test
 * seeds its own rows with DbFixture.Seed, keyed by fresh codes or Guids, so tests can share one
 * database without clearing it. Each test then opens a new context with NewContext for the
 * repository under test. Seeding and reading use separate contexts, so assertions see what was
 * saved to the database rather than objects still tracked in memory. Private helpers build the
 * linked stores, products, SKUs, box users and inspection records that several tests reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Repository.PRD;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// Joins the xUnit "Db" collection, so these tests run one after another with the other classes
    /// in that collection and receive the shared DbFixture through the constructor.
    /// </summary>
    [Collection("Db")]
    public class PntPrdSecTests
    {
        private readonly DbFixture _db;

        public PntPrdSecTests(DbFixture db) => _db = db;

        /// <summary>
        /// Builds a unique code from the prefix and the first 12 hex digits of a new Guid. For
        /// example, "S" plus 12 digits gives a 13-character store code. The uniqueness lets each
        /// test find only its own rows among data left by other tests.
        /// </summary>
        private static string Code(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Reads the current date from the database server instead of the local clock, so rows
        /// stamped "today" land on the day the database itself reports.
        /// </summary>
        private DateTime DbToday()
        {
            using var context = _db.NewContext();
            // The raw query names its column Value, the name SqlQueryRaw expects when it maps a
            // scalar result; AsEnumerable runs it on the server and First takes the single row.
            return context.Database.SqlQueryRaw<DateTime>("SELECT CURDATE() AS Value").AsEnumerable().First();
        }

        /// <summary>Store with its type and province, city, area.</summary>
        private TPNT_Store SeedStore(string name = "store")
        {
            // The rows are chained by code: the city points at the province code and the area at
            // the city code. The store references the type and area codes, so the repository can
            // walk from a store to all four names.
            var prov = new TBDM_Prov { C_ID = Guid.NewGuid(), C_Code = Code("P"), C_Name = "prov" };
            var city = new TBDM_City { C_ID = Guid.NewGuid(), C_Code = Code("C"), C_Name = "city", C_ProvCode = prov.C_Code };
            var area = new TBDM_Area { C_ID = Guid.NewGuid(), C_Code = Code("A"), C_Name = "area", C_CityCode = city.C_Code };
            var type = new TPNT_Type { C_Code = Code("T"), C_Name = "type", C_Status = "1" };
            var store = new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = Code("S"), C_Name = name, C_TypeCode = type.C_Code, C_AreaCode = area.C_Code, C_Status = "1" };
            // All five rows go in one Seed call; the store is returned so callers know its codes.
            _db.Seed(prov, city, area, type, store);
            return store;
        }

        /// <summary>
        /// Products default to area "A1", status 1 and no SKU or device. Each gets a new Guid code
        /// and a unique QR code, so a QR lookup hits exactly one row.
        /// </summary>
        private static TPRD_Product Product(string storeCode, string skuCode = null, string areaCode = "A1", string deviceCode = null, int status = 1) =>
            new TPRD_Product { C_Code = Guid.NewGuid(), C_StoreCode = storeCode, C_AreaCode = areaCode, C_SKUCode = skuCode, C_DeviceCode = deviceCode, C_QRCode = Code("Q"), I_Status = status };

        /// <summary>
        /// The SKU name "milk" is what tests expect back as a product name; alarmDays feeds the
        /// expiry window checked in the validity-date test.
        /// </summary>
        private static TPRD_ProdSKU Sku(int alarmDays = 0) => new TPRD_ProdSKU { C_SKUCode = Code("K"), C_Name = "milk", I_AlarmDays = alarmDays };

        #region PNT

        /// <summary>
        /// The seeded type must appear, with its name, among all store types.
        /// </summary>
        [Fact]
        public void P1_GetAllPntType()
        {
            var store = SeedStore();
            using var context = _db.NewContext();
            Assert.Contains(new TpntStoreRepository(context).GetAllPntType(), t => t.C_Code == store.C_TypeCode && t.C_Name == "type");
        }

        /// <summary>
        /// Looks a store up by code and expects its type, province, city and area names filled in
        /// from the linked rows. An unused code gives null rather than an empty object.
        /// </summary>
        [Fact]
        public async Task P2_GetStoreByCodeWithTypeAndRegion()
        {
            var store = SeedStore("one");
            using var context = _db.NewContext();
            var repository = new TpntStoreRepository(context);
            var found = await repository.GetStoreByCodeAsync(store.C_Code);
            Assert.Equal((store.C_ID, "one", "type", "prov", "city", "area", store.C_AreaCode), (found.C_ID, found.C_Name, found.TypeName, found.ProvName, found.CityName, found.AreaName, found.AreaCode));
            Assert.Null(await repository.GetStoreByCodeAsync(Code("S")));
        }

        /// <summary>
        /// Seeds an org and links two stores to it: the first with link type "1" and the second
        /// with "2". Returns the org code and both stores.
        /// </summary>
        private (Guid org, TPNT_Store a, TPNT_Store b) SeedOrgStores()
        {
            var org = new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "org", C_Type = "OT", C_Status = "1" };
            var a = SeedStore("north shop");
            var b = SeedStore("south shop");
            _db.Seed(org, new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_OrgCode = org.C_Code, C_StoreCode = a.C_Code, C_Type = "1" },
                new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_OrgCode = org.C_Code, C_StoreCode = b.C_Code, C_Type = "2" });
            return (org.C_Code, a, b);
        }

        /// <summary>
        /// The stores come back carrying their link type and the org type "OT"; ordering by link
        /// type makes the comparison independent of repository order. Deleting the link returns
        /// true once and false the second time, when no row matches.
        /// </summary>
        [Fact]
        public async Task P3_StoresAndOrgs()
        {
            var (org, a, b) = SeedOrgStores();
            using var context = _db.NewContext();
            var repository = new TpntStoreOrgRepository(context);
            var stores = await repository.GetStoresByOrgCodeAsync(new TpntStoreSearchModel { orgCode = org });
            Assert.Equal(new[] { (a.C_Code, "1", "OT"), (b.C_Code, "2", "OT") }, stores.Select(s => (s.C_Code, s.StoreOrgType, s.OrgTypeCode)).OrderBy(s => s.Item2));
            var all = await repository.GetAllStoresAsync();
            Assert.Contains(all, s => s.C_Code == a.C_Code && s.TypeName == "type" && s.CityName == "city");
            Assert.Equal(org, Assert.Single(await repository.GetOrgsByStoreCodeAsync(a.C_Code)).C_Code);
            Assert.True(await repository.DeleteByOrgStoreCodeAsync(org, a.C_Code));
            Assert.False(await repository.DeleteByOrgStoreCodeAsync(org, a.C_Code));
        }

        /// <summary>
        /// Filtering by "south" keeps only the store named "south shop", so the name filter matches
        /// part of a name.
        /// </summary>
        [Fact]
        public async Task P3_StoresByOrgFilteredByName()
        {
            var (org, _, b) = SeedOrgStores();
            using var context = _db.NewContext();
            var stores = await new TpntStoreOrgRepository(context).GetStoresByOrgCodeAsync(new TpntStoreSearchModel { orgCode = org, C_Name = "south" });
            Assert.Equal(b.C_Code, Assert.Single(stores).C_Code);
        }

        #endregion

        #region PRD

        /// <summary>
        /// Four products share a store: the first three are in area "A1", and only the first has a
        /// SKU and a device; the fourth is in "A2". With page size 2, the "A1" products split into
        /// pages of 2 and 1, which shows the area filter runs before paging.
        /// </summary>
        [Fact]
        public async Task P4_ProductsWithTodaysDeviceDataArePagedAfterFiltering()
        {
            var store = Code("S");
            var device = new TDEV_Device { C_Code = Code("D"), C_Name = "fridge", C_MachineCode = Code("M"), C_Status = "1" };
            var config = new TDEV_DevDataConfig { C_Code = Code("G"), C_Name = "temp" };
            var sku = Sku();
            var products = new[] { Product(store, sku.C_SKUCode, deviceCode: device.C_Code), Product(store), Product(store), Product(store, areaCode: "A2") };
            var alert = new TDEV_DevAlertConfig { C_Code = Code("G"), C_Name = "warm" };
            // Timestamps come from DbToday, so "today" agrees with the database date. Data and
            // alerts are each seeded twice, differing in both id and time. The assertions expect
            // "4.5" and "8", the values of the rows created an hour after the day's start, not
            // those stamped at its start with DbFixture.Low ids.
            _db.Seed(device, config, alert, sku, new TDEV_DevData { C_ID = Guid.NewGuid(), C_DeviceCode = device.C_Code, C_ConfigCode = config.C_Code, C_Value = "4.5", D_CreateOn = DbToday().AddHours(1) },
                new TDEV_DevData { C_ID = DbFixture.Low(), C_DeviceCode = device.C_Code, C_ConfigCode = config.C_Code, C_Value = "9.9", D_CreateOn = DbToday() },
                new TDEV_DevAlert { C_ID = Guid.NewGuid(), C_DeviceCode = device.C_Code, C_ConfigCode = alert.C_Code, C_Value = "8", D_CreateOn = DbToday().AddHours(1) },
                new TDEV_DevAlert { C_ID = DbFixture.Low(), C_DeviceCode = device.C_Code, C_ConfigCode = alert.C_Code, C_Value = "7", D_CreateOn = DbToday() });
            _db.Seed(products);
            using var context = _db.NewContext();
            var repository = new TprdProductRepository(context);
            var search = new TprdProductWithDataSearchModel { C_StoreCode = store, C_AreaCode = "A1", IsPagination = true, PageSize = 2, PageIndex = 1 };
            var first = (await repository.GetProductWithDataByAsync(search)).ToList();
            search.PageIndex = 2;
            var second = (await repository.GetProductWithDataByAsync(search)).ToList();
            Assert.Equal((2, 1), (first.Count, second.Count));
            Assert.Equal(products.Take(3).Select(p => p.C_Code).OrderBy(c => c), first.Concat(second).Select(p => p.C_Code).OrderBy(c => c));
            // Only the first product has a SKU, so only its name "milk" comes from the SKU row,
            // and it alone carries device data.
            var withData = first.Concat(second).Single(p => p.C_Code == products[0].C_Code);
            Assert.Equal("milk", withData.C_Name);
            Assert.Equal(("temp", "4.5", "fridge", "warm", "8"), withData.DevDatas.Select(d => (d.DevDataConfigName, d.DevDataValue, d.DevName, d.DevAlertConfigName, d.DevAlertValue)).Single());
            // A store with no products gives null, not an empty list.
            Assert.Null(await repository.GetProductWithDataByAsync(new TprdProductWithDataSearchModel { C_StoreCode = Code("S") }));
        }

        /// <summary>
        /// Two products in area "A1" sit on d1, and one product in "A2" sits on d2. Asking for "A1"
        /// must return d1 once, not once per product, with status 2 taken from its products.
        /// </summary>
        [Fact]
        public void P5_DevicesCarryingProductsInArea()
        {
            var store = Code("S");
            var d1 = new TDEV_Device { C_Code = Code("D"), C_Name = "d1", C_MachineCode = "m1", C_Status = "1" };
            var d2 = new TDEV_Device { C_Code = Code("D"), C_Name = "d2", C_Status = "1" };
            _db.Seed(d1, d2, Product(store, deviceCode: d1.C_Code, status: 2), Product(store, deviceCode: d1.C_Code, status: 2), Product(store, areaCode: "A2", deviceCode: d2.C_Code));
            using var context = _db.NewContext();
            var devices = new TprdProductRepository(context).GetDeviceByAreaCode(new TprdDeviceByAreaSearchModel { C_StoreCode = store, C_AreaCode = "A1" });
            var device = Assert.Single(devices);
            Assert.Equal((d1.C_Code, "d1", "m1", 2), (device.DeviceCode, device.DeviceName, device.DeviceMachineCode, device.I_Status));
        }

        /// <summary>
        /// Only the product with I_IsAlarm set to 1 is found as an alert product, both by code and
        /// in the store's list. The QR lookup is scoped to the store: the same QR code under
        /// another store code gives null.
        /// </summary>
        [Fact]
        public async Task P6_AlertAndQRCodeLookups()
        {
            var store = Code("S");
            var sku = Sku();
            var alarm = Product(store, sku.C_SKUCode);
            alarm.I_IsAlarm = 1;
            var quiet = Product(store, sku.C_SKUCode);
            _db.Seed(sku, alarm, quiet);
            using var context = _db.NewContext();
            var repository = new TprdProductRepository(context);
            Assert.Equal("milk", (await repository.GetAlertProductByCodeAsync(alarm.C_Code)).C_Name);
            Assert.Null(await repository.GetAlertProductByCodeAsync(quiet.C_Code));
            Assert.Equal(alarm.C_Code, Assert.Single(await repository.GetAlertProductsByAsync(store)).C_Code);
            Assert.Equal(quiet.C_Code, (await repository.GetProductByQRCodeAsync(quiet.C_QRCode, store)).C_Code);
            Assert.Null(await repository.GetProductByQRCodeAsync(quiet.C_QRCode, Code("S")));
        }

        /// <summary>
        /// The SKU's alarm days are 7, and the products expire 1 day ago, in 7 days and in 8 days.
        /// The first two are listed: past dates and dates up to 7 days ahead count, while 8 days is
        /// outside, so the 7-day edge is inclusive.
        /// </summary>
        [Fact]
        public async Task P6_ValiDateWindowIsPastOrWithinAlarmDays()
        {
            var store = Code("S");
            var sku = Sku(7);
            var today = DbToday();
            var products = new[] { -1, 7, 8 }.Select(days => { var p = Product(store, sku.C_SKUCode); p.D_ValiDate = today.AddDays(days); return p; }).ToArray();
            _db.Seed(sku);
            _db.Seed(products);
            using var context = _db.NewContext();
            var repository = new TprdProductRepository(context);
            Assert.Equal(products.Take(2).Select(p => p.C_Code).OrderBy(c => c), (await repository.GetValiDateProductsByAsync(store)).Select(p => p.C_Code).OrderBy(c => c));
            Assert.NotNull(await repository.GetValiDateProductByCodeAsync(products[1].C_Code));
            Assert.Null(await repository.GetValiDateProductByCodeAsync(products[2].C_Code));
        }

        #endregion

        #region Box API

        /// <summary>
        /// The module under which the box privileges are looked up; SeedBoxUser creates one
        /// privilege per type in it.
        /// </summary>
        private const string PrivModule = "SYS_PRIV_MODULE_003";

        /// <summary>User, role, device and product of a store linked to the user's org; the role gets the given box privileges.</summary>
        private (string openId, string device) SeedBoxUser(bool linkStore, params string[] privTypes)
        {
            // The privilege codes ("BOX_" plus type) are fixed, so each type is added only if no
            // row for this module and type exists yet. Without this check, a later call from
            // another test would add the same code again.
            using (var context = _db.NewContext())
            {
                foreach (var type in new[] { "SYS_PRIV_TYPE_001", "SYS_PRIV_TYPE_002" }.Where(t => !context.TSYS_Priv.Any(p => p.C_Module == PrivModule && p.C_Type == t)))
                    context.TSYS_Priv.Add(new TSYS_Priv { C_Code = "BOX_" + type, C_Module = PrivModule, C_Type = type });
                context.SaveChanges();
            }
            // The user gets a fresh org and a unique open id. The device points at the product
            // through C_ProductCode, which ties the device to the product's store.
            var user = new TSYS_User { C_UserID = Guid.NewGuid(), C_OrgCode = Guid.NewGuid(), C_WechatID = Code("W"), C_Status = "1" };
            var role = Guid.NewGuid();
            var product = Product(Code("S"));
            var device = new TDEV_Device { C_Code = Code("D"), C_ProductCode = product.C_Code };
            // linkStore decides whether the user's org is linked to the product's store or to an
            // unrelated new store code; the unrelated code is the case that must be refused.
            _db.Seed(user, product, device, new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = user.C_UserID, C_RoleCode = role },
                new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_OrgCode = user.C_OrgCode, C_StoreCode = linkStore ? product.C_StoreCode : Code("S") });
            // The role gets one TSYS_RolePriv per requested type, pointing at the matching "BOX_"
            // code; the cast to object lets the array go to Seed.
            _db.Seed(privTypes.Select(t => (object)new TSYS_RolePriv { C_ID = Guid.NewGuid(), C_RoleCode = role, C_PrivilegeCode = "BOX_" + t }).ToArray());
            return (user.C_WechatID, device.C_Code);
        }

        /// <summary>
        /// With both types granted and the store linked, the expected type is "SYS_PRIV_TYPE_002"
        /// and the status is the string "true".
        /// </summary>
        [Fact]
        public async Task P7_GetUserPrivGranted()
        {
            var (openId, device) = SeedBoxUser(true, "SYS_PRIV_TYPE_001", "SYS_PRIV_TYPE_002");
            using var context = _db.NewContext();
            var priv = await new BoxApiRepository(context).GetUserPriv(openId, device);
            Assert.Equal((openId, "SYS_PRIV_TYPE_002", "true"), (priv.openId, priv.type, priv.status));
        }

        /// <summary>
        /// The privileges are granted, but the user's org is linked to a different store than the
        /// device's product. So the type comes back empty and the status is "false".
        /// </summary>
        [Fact]
        public async Task P7_GetUserPrivRefusedForAnotherStore()
        {
            var (openId, device) = SeedBoxUser(false, "SYS_PRIV_TYPE_001", "SYS_PRIV_TYPE_002");
            using var context = _db.NewContext();
            var priv = await new BoxApiRepository(context).GetUserPriv(openId, device);
            Assert.Equal(("", "false"), (priv.type, priv.status));
        }

        /// <summary>
        /// Writes through one context and reads through a new one, so the checked values are those
        /// stored in the database.
        /// </summary>
        [Fact]
        public async Task P8_AddDevDataAndAlert()
        {
            var device = Code("D");
            using (var context = _db.NewContext())
            {
                var repository = new BoxApiRepository(context);
                Assert.True(await repository.AddDevData(new TDEV_DevData { C_ID = Guid.NewGuid(), C_DeviceCode = device, C_Value = "1" }));
                Assert.True(await repository.AddDevAlert(new TDEV_DevAlert { C_ID = Guid.NewGuid(), C_DeviceCode = device, C_Value = "2" }));
            }
            using (var context = _db.NewContext())
            {
                Assert.Equal("1", context.TDEV_DevData.Single(d => d.C_DeviceCode == device).C_Value);
                Assert.Equal("2", context.TDEV_DevAlert.Single(d => d.C_DeviceCode == device).C_Value);
            }
        }

        /// <summary>
        /// Checks the device lookup by machine code, the alert config by code and the user by open
        /// id; an unknown open id gives null. User info exposes the birth date as D_Birthday.
        /// </summary>
        [Fact]
        public async Task P9_DevicesAlertConfigsAndUsers()
        {
            var device = new TDEV_Device { C_Code = Code("D"), C_MachineCode = Code("M") };
            var config = new TDEV_DevAlertConfig { C_Code = Code("G"), C_Name = "too warm" };
            var user = new TSYS_User { C_UserID = Guid.NewGuid(), C_WechatID = Code("W"), C_UserName = "box user", D_BirthDay = new DateTime(1990, 5, 1), C_Status = "1" };
            _db.Seed(device, config, user);
            using var context = _db.NewContext();
            var repository = new BoxApiRepository(context);
            Assert.Equal(device.C_Code, (await repository.GetDeviceInfo(device.C_MachineCode)).C_Code);
            Assert.Contains(await repository.GetAllDeviceInfo(), d => d.C_Code == device.C_Code);
            Assert.Equal("too warm", (await repository.GetDevAlertConfig(config.C_Code)).C_Name);
            Assert.Contains(await repository.GetAllUser(), u => u.C_UserID == user.C_UserID);
            var info = await repository.GetUserInfo(user.C_WechatID);
            Assert.Equal((user.C_UserID, "box user", user.D_BirthDay), (info.C_UserID, info.C_UserName, info.D_Birthday));
            Assert.Null(await repository.GetUserInfo(Code("W")));
        }

        /// <summary>
        /// Two products on the same device share a SKU and a store: one on the shelf with status 2,
        /// one with status 1. Scanning both QR codes returns two rows, each named from the SKU and
        /// the store; the third product, with an unseeded SKU, is not scanned. Only the status 2
        /// product is listed for the device.
        /// </summary>
        [Fact]
        public async Task P10_ProductsByEpcAndOnShelf()
        {
            var store = SeedStore("shop");
            var sku = Sku();
            var device = Code("D");
            var onShelf = Product(store.C_Code, sku.C_SKUCode, deviceCode: device, status: 2);
            var inStock = Product(store.C_Code, sku.C_SKUCode, deviceCode: device);
            _db.Seed(sku, onShelf, inStock, Product(store.C_Code, Code("K")));
            using var context = _db.NewContext();
            var repository = new BoxApiRepository(context);
            var scanned = await repository.GetProductInfo(new List<epcModel> { new epcModel { C_QRCode = onShelf.C_QRCode }, new epcModel { C_QRCode = inStock.C_QRCode } });
            Assert.Equal(new[] { ("milk", "shop") }, scanned.Select(p => (p.C_Name, p.C_StoreName)).Distinct());
            Assert.Equal(2, scanned.Count);
            Assert.Equal(onShelf.C_QRCode, Assert.Single(await repository.GetDevProductInfo(device)).C_QRCode);
        }

        /// <summary>
        /// Each pass sets the product's status through the box call, first 2 and then 1. It then
        /// checks, in a new context, that the device code, status and C_LastUpdatedBy were written;
        /// the last value comes from the request's C_CreateBy.
        /// </summary>
        [Fact]
        public async Task P11_UpOffRackProductOnAndOff()
        {
            var product = Product(Code("S"));
            var device = Code("D");
            _db.Seed(product);
            foreach (var status in new[] { 2, 1 })
            {
                using (var context = _db.NewContext())
                    Assert.True(await new BoxApiRepository(context).UpOffRackProduct(new ProductInfoModel { C_DeviceCode = device, C_CreateBy = "box", goods = new List<epcModel> { new epcModel { C_QRCode = product.C_QRCode, I_Status = status } } }));
                using (var context = _db.NewContext())
                {
                    var stored = context.TPRD_Product.Single(p => p.C_Code == product.C_Code);
                    Assert.Equal((device, status, "box"), (stored.C_DeviceCode, stored.I_Status, stored.C_LastUpdatedBy));
                }
            }
        }

        #endregion

        #region SEC

        /// <summary>Spot of a store, a record and item by the inspector, and security items on that item.</summary>
        private (TISP_RecordItem item, TSYS_User inspector) SeedRecordItem(string store, params TISP_SecurityItem[] securityItems)
        {
            // The inspector and spot are the rows whose names the security queries join in. The
            // record item stores its record code as the string form of the record's Guid.
            var inspector = new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "inspector" };
            var spot = new TISP_Spot { C_Code = Guid.NewGuid(), C_StoreCode = store, C_Name = "gate", C_Number = "7" };
            var record = new TISP_Record { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_CreateBy = inspector.C_UserID, D_CreateOn = DateTime.Now };
            var item = new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = record.C_ID.ToString(), C_CreateBy = inspector.C_UserID, C_InspectionContent = "door" };
            // Each security item is pointed at the new record item before seeding, so callers can
            // build items without knowing its id.
            foreach (var securityItem in securityItems)
                securityItem.C_RecordItemCode = item.C_ID;
            _db.Seed(inspector, spot, record, item);
            // The security items are seeded in a second call, after the record item they
            // reference.
            _db.Seed(securityItems);
            return (item, inspector);
        }

        /// <summary>
        /// Creates an active ("1") item made by createBy and dated minutesAgo minutes before now; 0
        /// means now.
        /// </summary>
        private static TISP_SecurityItem SecurityItem(Guid createBy, string content = "ok", int minutesAgo = 0) =>
            new TISP_SecurityItem { C_ID = Guid.NewGuid(), C_CreateBy = createBy, C_SecurityContent = content, C_Status = "1", D_CreateOn = DateTime.Now.AddMinutes(-minutesAgo) };

        /// <summary>
        /// Seeds two items in one store: one by the guard and one by an unknown user. Filtering by
        /// the guard's id as a string keeps only the first and fills in names from the guard,
        /// inspector, record item and spot. It also sets TotalCount on the search model to 1.
        /// </summary>
        [Fact]
        public async Task P12_SecurityRecheckListFiltersBySecurityUser()
        {
            var store = Code("S");
            var security = new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "guard" };
            _db.Seed(security);
            SeedRecordItem(store, SecurityItem(security.C_UserID));
            SeedRecordItem(store, SecurityItem(Guid.NewGuid()));
            using var context = _db.NewContext();
            var search = new TsecRecordItemsSearchModel { C_StoreCode = store, SecUserId = security.C_UserID.ToString() };
            var row = Assert.Single(await new TsecRecordItemRepository(context).GetSecurityRecordItemsAsync(search));
            Assert.Equal(("guard", "inspector", "door", "gate", "7", 1), (row.SecurityCreateByName, row.InspectionUserName, row.InspectionContent, row.SpotName, row.SpotNumber, search.TotalCount));
            Assert.Equal(security.C_UserID, row.C_CreateBy);
        }

        /// <summary>
        /// Seeds two security items on one record item: one from an hour ago, and one made now with
        /// two images. Lookup by record item returns only the newer one, with both images; an
        /// unknown id gives null.
        /// </summary>
        [Fact]
        public async Task P13_LatestSecurityCheckWithImages()
        {
            var user = Guid.NewGuid();
            var latest = SecurityItem(user, "latest");
            var (item, _) = SeedRecordItem(Code("S"), SecurityItem(user, "older", 60), latest);
            _db.Seed(new TISP_SecurityImage { C_ID = Guid.NewGuid(), C_SecurityRecordCode = latest.C_ID, C_ImageURL = "a.jpg" },
                new TISP_SecurityImage { C_ID = Guid.NewGuid(), C_SecurityRecordCode = latest.C_ID, C_ImageURL = "b.jpg" });
            using var context = _db.NewContext();
            var repository = new TsecRecordItemRepository(context);
            var found = Assert.Single(await repository.GetSecurityRecordItemByIdAsync(item.C_ID));
            Assert.Equal("latest", found.C_SecurityContent);
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, found.RecordImageList.Select(i => i.C_ImageURL).OrderBy(u => u));
            Assert.Null(await repository.GetSecurityRecordItemByIdAsync(Guid.NewGuid()));
        }

        #endregion

        #region BDM

        /// <summary>
        /// Deleting the code main must also remove its two details, which is checked in a new
        /// context.
        /// </summary>
        [Fact]
        public async Task P14_CodeTreeAndDeleteByCode()
        {
            var main = new TBDM_CodeMain { C_Code = Code("CM"), C_Name = "colours" };
            _db.Seed(main, new TBDM_CodeDetail { C_Code = Code("CD"), C_MainCode = main.C_Code }, new TBDM_CodeDetail { C_Code = Code("CD"), C_MainCode = main.C_Code });
            using (var context = _db.NewContext())
            {
                var repository = new TbdmCodeRepository(context);
                // The code tree comes from GetProvListTreeAsync on the code repository; the main
                // node carries its two details as Children.
                var node = Assert.Single(await repository.GetProvListTreeAsync(), n => n.C_Code == main.C_Code);
                Assert.Equal(("colours", 2), (node.C_Name, node.Children.Count));
                Assert.True(await repository.DeleteByCodeAsync(main.C_Code));
            }
            using (var context = _db.NewContext())
            {
                Assert.False(context.TBDM_CodeMain.Any(m => m.C_Code == main.C_Code));
                Assert.False(context.TBDM_CodeDetail.Any(d => d.C_MainCode == main.C_Code));
            }
        }

        /// <summary>
        /// Flattens the tree into (province, city, area) triples and takes the one holding the
        /// seeded area, which shows each level links to the next by code.
        /// </summary>
        [Fact]
        public async Task P15_ProvinceCityAreaTree()
        {
            var store = SeedStore();
            using var context = _db.NewContext();
            var tree = await new TbdmProvRepository(context).GetProvListTreeAsync();
            var area = tree.SelectMany(p => p.Children.Select(c => (p, c))).SelectMany(pc => pc.c.Children.Select(a => (pc.p, pc.c, a))).Single(x => x.a.C_Code == store.C_AreaCode);
            Assert.Equal(("prov", "city", "area"), (area.p.C_Name, area.c.C_Name, area.a.C_Name));
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Each of these tests hands DbFixture.CrudAsync a factory for the repository, a new entity
        /// and the key it is stored under. The SKU test keys by C_SKUCode rather than a Guid.
        /// </summary>
        [Fact]
        public Task P16_TpntAreaCrud() { var id = Guid.NewGuid(); return _db.CrudAsync(c => new TpntAreaRepository(c), new TPNT_Area { C_ID = id }, id); }

        [Fact]
        public Task P16_TprdTypeCrud() { var id = Guid.NewGuid(); return _db.CrudAsync(c => new TprdTypeRepository(c), new TPRD_Type { C_ID = id }, id); }

        [Fact]
        public Task P16_TprdLogCrud() { var id = Guid.NewGuid(); return _db.CrudAsync(c => new TprdLogRepository(c), new TPRD_Log { C_ID = id }, id); }

        [Fact]
        public Task P16_TprdProdSKUCrud() { var sku = Sku(); return _db.CrudAsync(c => new TprdProdSKURepository(c), sku, sku.C_SKUCode); }

        [Fact]
        public Task P16_TsecRecordCrud() { var id = Guid.NewGuid(); return _db.CrudAsync(c => new TsecRecordRepository(c), new TSEC_Record { C_ID = id }, id); }

        [Fact]
        public Task P16_TsecRecordImageCrud() { var id = Guid.NewGuid(); return _db.CrudAsync(c => new TsecRecordImageRepository(c), new TISP_SecurityImage { C_ID = id }, id); }

        #endregion
    }
}
