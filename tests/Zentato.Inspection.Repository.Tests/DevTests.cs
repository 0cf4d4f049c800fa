/*
 * Tests of the device repositories run against a real database through xUnit. Each test writes its
 * rows with Seed on one context, then calls a single repository method through Run on a new
 * context. Queries therefore see only committed data, never entities the seeding context still
 * tracks. Codes come from K as fresh GUID strings, so store, device and organisation filters match
 * only the current test's rows, and tests can share the database without cleanup. The fixed Day
 * gives predictable timestamps for the ordering and date-range assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository.DEV;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection do not run in parallel with each other, and the
    /// DbFixture passed to the constructor comes through this collection.
    /// </summary>
    [Collection("Db")]
    public class DevTests
    {
        /// <summary>
        /// Source of every context used here, and of the CrudAsync helper used by the
        /// plain-repository test.
        /// </summary>
        private readonly DbFixture _db;

        public DevTests(DbFixture db) => _db = db;

        /// <summary>
        /// A fresh GUID string serves as both key and code, so rows from different tests and runs
        /// never collide on store, device or organisation filters.
        /// </summary>
        private static string K() => Guid.NewGuid().ToString();

        /// <summary>
        /// The fixed base date is offset by days or hours to order rows. D8's expected text
        /// "2024-01-10 10:00" is this date plus ten hours.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 1, 10);

        /// <summary>
        /// All rows are saved in one SaveChanges, and the context is disposed afterwards. AddRange
        /// over object[] lets EF pick each row's entity type from its runtime class, so one call
        /// can mix tables.
        /// </summary>
        private void Seed(params object[] rows)
        {
            using (var context = _db.NewContext())
            {
                context.AddRange(rows);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// The await must stay inside the using block. Returning the task unawaited would dispose
        /// the context before the query completes.
        /// </summary>
        private async Task<TResult> Run<TResult>(Func<InspectionDbContext, Task<TResult>> call)
        {
            using (var context = _db.NewContext())
            {
                return await call(context);
            }
        }

        /// <summary>
        /// Status defaults to "1" and the name is random unless given. C_NumberCode is random too,
        /// so lookups that use it only match this device.
        /// </summary>
        private static TDEV_DevStore Dev(string store, string status = "1", string name = null) =>
            new TDEV_DevStore { C_ID = K(), C_StoreCode = store, C_Status = status, C_Name = name ?? K(), C_NumberCode = K() };

        #region device store

        /// <summary>
        /// The spot's QR code reaches the device only through the TDEV_DevSpot link row. The result
        /// carries the device name as DevStoreName, the template name as C_Name and the spot key as
        /// SpotID.
        /// </summary>
        [Fact]
        public async Task D1_FindDeviceByScannedCodeInStore()
        {
            var store = K();
            var template = new TDEV_DeviceTemplate { C_ID = Guid.NewGuid(), C_Name = "pump" };
            var dev = Dev(store);
            dev.C_DevTempCode = template.C_ID.ToString();
            var spot = new TISP_Spot { C_Code = Guid.NewGuid(), C_StoreCode = store, C_QRCode = K() };
            Seed(template, dev, spot, new TDEV_DevSpot { C_ID = Guid.NewGuid(), C_DevStoreCode = dev.C_ID, C_SpotCode = spot.C_Code });

            var found = await Run(c => new TdevDevStoreRepository(c).GetDevStoreByQRCodeAsync(spot.C_QRCode, store));
            Assert.Equal(dev.C_ID, found.C_ID);
            Assert.Equal(dev.C_Name, found.DevStoreName);
            // C_Name on the result comes from the device template, not from the device, whose own
            // name is checked as DevStoreName.
            Assert.Equal("pump", found.C_Name);
            Assert.Equal(spot.C_Code, found.SpotID);
            // An unknown store gives null rather than an empty result or an exception.
            Assert.Null(await Run(c => new TdevDevStoreRepository(c).GetDevStoreByQRCodeAsync(dev.C_NumberCode, K())));
        }

        /// <summary>
        /// The user is found through device store, TPNT_StoreOrg, organisation users and the user's
        /// role with the requested name. At first only admin holds a role, although other belongs
        /// to the same organisation.
        /// </summary>
        [Fact]
        public async Task D2_DeviceAdministratorOfDevice()
        {
            var store = K();
            var org = Guid.NewGuid();
            var admin = new TSYS_User { C_UserID = Guid.NewGuid(), C_OrgCode = org, C_Name = "admin", C_Status = "1" };
            var other = new TSYS_User { C_UserID = Guid.NewGuid(), C_OrgCode = org, C_Name = "other", C_Status = "1" };
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "设备管理员", C_Status = "1" };
            var dev = Dev(store);
            Seed(admin, other, role, dev, new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_StoreCode = store, C_OrgCode = org },
                new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = admin.C_UserID, C_RoleCode = role.C_Code });

            var user = await Run(c => new TdevDevStoreRepository(c).GetUserByDevStoreIdAndRoleNameAsync(dev.C_ID, "设备管理员"));
            Assert.Equal(admin.C_UserID, user.C_UserID);
            Assert.Equal("admin", user.C_Name);
            // 按所问角色名查找
            var inspector = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "巡检员", C_Status = "1" };
            // Giving other a different role and asking for that role name returns other. The role
            // name, not organisation membership alone, picks the user.
            Seed(inspector, new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = other.C_UserID, C_RoleCode = inspector.C_Code });
            Assert.Equal(other.C_UserID, (await Run(c => new TdevDevStoreRepository(c).GetUserByDevStoreIdAndRoleNameAsync(dev.C_ID, "巡检员"))).C_UserID);
        }

        [Fact]
        public async Task D3_SetDeviceStatus()
        {
            var dev = Dev(K());
            Seed(dev);
            // UpdateDevStoreStatus returns the number of rows changed, here 1 for the single
            // device.
            Assert.Equal(1, await Run(c => new TdevDevStoreRepository(c).UpdateDevStoreStatus(dev.C_ID, "2")));
            Assert.Equal("2", (await Run(c => new TdevDevStoreRepository(c).GetByIdAsync(dev.C_ID))).C_Status);
        }

        /// <summary>
        /// Four devices with statuses "1", "2", "2" and "0" are seeded. The default search drops
        /// the "0" device from both the list and the status counts.
        /// </summary>
        [Fact]
        public async Task D4_SearchAndCountByStatus()
        {
            var store = K();
            var template = new TDEV_DeviceTemplate { C_ID = Guid.NewGuid(), C_Name = "tpl" };
            var plan = new TDEV_MaintenancePlan { C_ID = Guid.NewGuid(), C_Name = "plan" };
            var a = Dev(store, "1", "a");
            // Template and plan codes are stored as the text of their GUID keys, and the list
            // resolves them to C_DevTempName and C_PlanTempName.
            a.C_DevTempCode = template.C_ID.ToString();
            a.C_PlanTempCode = plan.C_ID.ToString();
            Seed(template, plan, a, Dev(store, "2", "b"), Dev(store, "2", "c"), Dev(store, "0", "d"));

            var list = await Run(c => new TdevDevStoreRepository(c).GetConditionAsync(new TdevDevStoreSearchModel { C_StoreCode = store }, "SYSTEM", null));
            Assert.Equal(new[] { "a", "b", "c" }, list.Select(d => d.C_Name));
            Assert.Equal("tpl", list.First().C_DevTempName);
            Assert.Equal("plan", list.First().C_PlanTempName);
            var counts = await Run(c => new TdevDevStoreRepository(c).GetDevStoreStatusCount(new TdevDevStoreSearchModel { C_StoreCode = store }, "SYSTEM", null));
            // Each count item exposes status and cut. Expected here: one device with "1", two with
            // "2", and no entry for "0".
            Assert.Equal(new Dictionary<string, long> { ["1"] = 1, ["2"] = 2 }, counts.ToDictionary(g => g.status, g => g.cut));
        }

        /// <summary>
        /// Setting type to "details" keeps the status-"0" device, so both the list and the counts
        /// cover statuses "0" and "1".
        /// </summary>
        [Fact]
        public async Task D4_DetailsTypeKeepsDeletedDevices()
        {
            var store = K();
            Seed(Dev(store, "1", "a"), Dev(store, "0", "d"));
            var search = new TdevDevStoreSearchModel { C_StoreCode = store, type = "details" };

            var list = await Run(c => new TdevDevStoreRepository(c).GetConditionAsync(search, "SYSTEM", null));
            Assert.Equal(new[] { "a", "d" }, list.Select(d => d.C_Name));
            var counts = await Run(c => new TdevDevStoreRepository(c).GetDevStoreStatusCount(search, "SYSTEM", null));
            Assert.Equal(new[] { "0", "1" }, counts.Select(g => g.status).OrderBy(s => s));
        }

        /// <summary>
        /// With a licence other than "SYSTEM", only devices whose C_UserConfig includes the user id
        /// are returned. In mine the id is the second comma-separated entry, so a match is not
        /// limited to the first entry. The counts apply the same filter.
        /// </summary>
        [Fact]
        public async Task D4_NonSystemLicenceSeesOnlyDevicesConfiguredForUser()
        {
            var store = K();
            var user = K();
            var mine = Dev(store, "1", "mine");
            mine.C_UserConfig = K() + "," + user;
            var others = Dev(store, "1", "others");
            others.C_UserConfig = K();
            Seed(mine, others);
            var search = new TdevDevStoreSearchModel { C_StoreCode = store };

            var list = await Run(c => new TdevDevStoreRepository(c).GetConditionAsync(search, "STORE", user));
            Assert.Equal(new[] { "mine" }, list.Select(d => d.C_Name));
            var counts = await Run(c => new TdevDevStoreRepository(c).GetDevStoreStatusCount(search, "STORE", user));
            Assert.Equal(1, counts.Single().cut);
        }

        /// <summary>
        /// Migrations of one device come back newest first: "new" (Day + 1) before "old" (Day).
        /// </summary>
        [Fact]
        public async Task D5_DeviceMigrationsNewestFirst()
        {
            var dev = Dev(K());
            var from = new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = K(), C_Name = "from" };
            var to = new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = K(), C_Name = "to" };
            var user = new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "mover" };
            // Store names are found by matching the store codes. The mover's name comes from
            // C_CreateBy, which holds the user's GUID as text.
            TDEV_DevStoreMigrate Move(string name, int day) => new TDEV_DevStoreMigrate
            {
                C_ID = K(), C_Name = name, C_DevStoreCode = dev.C_ID, C_LastStoreCode = from.C_Code,
                C_CurrentStoreCode = to.C_Code, C_CreateBy = user.C_UserID.ToString(), D_CreateOn = Day.AddDays(day)
            };
            Seed(dev, from, to, user, Move("old", 0), Move("new", 1));

            var list = (await Run(c => new TdevDevStoreMigrateRepository(c).GetDevStoreMigrateList(new TdevDevStoreMigrateSearchModel { C_DevStoreCode = dev.C_ID }))).ToList();
            Assert.Equal(new[] { "new", "old" }, list.Select(m => m.C_Name));
            Assert.Equal(dev.C_NumberCode, list[0].C_NumberCode);
            Assert.Equal(("from", "to", "mover"), (list[0].C_LastStoreName, list[0].C_CurrentStoreName, list[0].C_UserName));
        }

        /// <summary>
        /// Rows come from the device's own documents plus the archives of its device template and
        /// its operations template. The "0"-status document is dropped, leaving three rows.
        /// </summary>
        [Fact]
        public async Task D6_DeviceDocumentsWithTemplateArchives()
        {
            var dev = Dev(K());
            dev.C_DevTempCode = K();
            dev.C_OpsTempCode = K();
            Seed(dev,
                new TDEV_DevStoreDoc { C_ID = K(), C_Name = "b-doc", C_DevStoreCode = dev.C_ID, C_Status = "1" },
                new TDEV_DevStoreDoc { C_ID = K(), C_Name = "c-deleted", C_DevStoreCode = dev.C_ID, C_Status = "0" },
                new TDEV_DeviceTempArchives { C_ID = Guid.NewGuid(), C_Name = "a-manual", C_DevTempCode = dev.C_DevTempCode, C_Status = "1" },
                new TDEV_DeviceTempArchives { C_ID = Guid.NewGuid(), C_Name = "d-ops", C_DevTempCode = dev.C_OpsTempCode, C_Status = "1" });
            // Page 2 with size 2 skips two of the three remaining rows. The single row left is
            // "d-ops", so the rows are ordered with it third.
            var search = new TdevDevStoreDocSearchModel { C_DevStoreCode = dev.C_ID, IsPagination = true, PageIndex = 2, PageSize = 2 };

            var page = await Run(c => new TdevDevStoreDocRepository(c).GetDevFile(search));
            // The total is written back into the search model and counts all three rows, not just
            // the page.
            Assert.Equal(3, search.TotalCount);
            Assert.Equal(new[] { "d-ops" }, page.Select(d => d.C_Name));
            // Even the template archive row carries the device's id in C_DevStoreCode.
            Assert.Equal(dev.C_ID, page.Single().C_DevStoreCode);
        }

        /// <summary>
        /// Two bindings link the same device to the same spot on different days.
        /// </summary>
        [Fact]
        public async Task D7_DeviceSpotBinding()
        {
            var dev = Dev(K());
            var spot = new TISP_Spot { C_Code = Guid.NewGuid(), C_Name = "gate" };
            Seed(dev, spot,
                new TDEV_DevSpot { C_ID = Guid.NewGuid(), C_DevStoreCode = dev.C_ID, C_SpotCode = spot.C_Code, D_CreateOn = Day },
                new TDEV_DevSpot { C_ID = Guid.NewGuid(), C_DevStoreCode = dev.C_ID, C_SpotCode = spot.C_Code, D_CreateOn = Day.AddDays(1) });
            // Page 1 with size 1 returns the binding from Day + 1, so the list is newest first.
            // The spot name is joined in as C_SpotName.
            var search = new TdevDevSpotSearchModel { C_DevStoreCode = dev.C_ID, IsPagination = true, PageIndex = 1, PageSize = 1 };

            var page = await Run(c => new TdevDevSpotRepository(c).GetList(search));
            Assert.Equal(2, search.TotalCount);
            Assert.Equal(Day.AddDays(1), page.Single().D_CreateOn);
            Assert.Equal("gate", page.Single().C_SpotName);
            // DeleteByDevIdAsync returns the number of removed rows, here both bindings.
            Assert.Equal(2, await Run(c => new TdevDevSpotRepository(c).DeleteByDevIdAsync(dev.C_ID)));
            Assert.Empty(await Run(c => new TdevDevSpotRepository(c).GetList(search)));
            // Reusing the same search model shows that GetList resets TotalCount to 0 even when
            // nothing matches.
            Assert.Equal(0, search.TotalCount);
        }

        /// <summary>
        /// Three account rows are seeded: two for config, at Day 10:00 and Day + 2 09:00, and one
        /// for another config at Day + 3 09:00.
        /// </summary>
        [Fact]
        public async Task D8_OperationAccountConfigsBetweenDates()
        {
            var dev = K();
            var config = Guid.NewGuid();
            TDEV_DevOpeAccount Row(Guid code, DateTime on) =>
                new TDEV_DevOpeAccount { C_ID = Guid.NewGuid(), C_DevStoreCode = dev, C_DevOpeAccountConfigCode = code, D_CreateOn = on };
            Seed(Row(config, Day.AddHours(10)), Row(config, Day.AddDays(2).AddHours(9)), Row(Guid.NewGuid(), Day.AddDays(3).AddHours(9)));
            // D_End is midnight of Day + 2, yet the 09:00 row of that day is included. The end
            // bound therefore reaches at least that far into the end date, while the Day + 3 row
            // stays out.
            var search = new TdevDevOpeAccountSearchModel { C_DevStoreCode = dev, D_Start = Day, D_End = Day.AddDays(2) };

            var select = await Run(c => new TdevDevOpeAccountRepository(c).GetDevOpeAccountConfigSelectAsync(search));
            Assert.Equal(config, select.Single().code);
            // The name spans the earliest and latest rows of the config inside the range,
            // formatted to the minute: 10:00 on the 10th to 09:00 on the 12th.
            Assert.Equal("2024-01-10 10:00 至 2024-01-12 09:00", select.Single().name);
            // 时段重叠：按各配置最新一条排序（最早一条的 C_ID 排在最前）
            var (old, newer) = (Row(config, Day.AddHours(1)), Row(Guid.NewGuid(), Day.AddDays(1)));
            // DbFixture.Low() sets the key that the ordering comment above relies on.
            old.C_ID = DbFixture.Low();
            Seed(old, newer);
            select = await Run(c => new TdevDevOpeAccountRepository(c).GetDevOpeAccountConfigSelectAsync(search));
            Assert.Equal(new[] { config, newer.C_DevOpeAccountConfigCode }, select.Select(s => s.code));
            // Deletion ignores the date range and removes all five rows of the device, including
            // the Day + 3 row.
            Assert.Equal(5, await Run(c => new TdevDevOpeAccountRepository(c).DeleteByDevIdAsync(dev)));
        }

        /// <summary>
        /// Code details under "DEV_TYPE" become tree nodes keyed by C_Code. Their children are
        /// templates whose C_Category equals the code's C_Value.
        /// </summary>
        [Fact]
        public async Task D9_TemplateTreeWithTwoCategories()
        {
            TBDM_CodeDetail Code(string status) => new TBDM_CodeDetail { C_Code = K(), C_MainCode = "DEV_TYPE", C_Value = K(), C_Name = K(), C_Status = status };
            TDEV_DeviceTemplate Template(TBDM_CodeDetail code, string name) => new TDEV_DeviceTemplate { C_ID = Guid.NewGuid(), C_Category = code.C_Value, C_Name = name };
            var (pumps, fans, off) = (Code("1"), Code("1"), Code("0"));
            Seed(pumps, fans, off, Template(pumps, "p1"), Template(pumps, "p2"), Template(fans, "f1"), Template(off, "x"));

            var tree = (await Run(c => new TdevDeviceTemplateRepository(c).GetDeviceTemplateTreeAsync())).ToDictionary(n => n.C_ID);
            Assert.Equal(new[] { "p1", "p2" }, tree[pumps.C_Code].Children.Select(t => t.C_Name).OrderBy(n => n));
            Assert.Equal(new[] { "f1" }, tree[fans.C_Code].Children.Select(t => t.C_Name));
            Assert.Equal((fans.C_Name, fans.C_Value, "DEV_TYPE"), (tree[fans.C_Code].C_Name, tree[fans.C_Code].C_Value, tree[fans.C_Code].C_MainCode));
            // The status-"0" code gets no node, even though template "x" points at it.
            Assert.False(tree.ContainsKey(off.C_Code));
        }

        #endregion

        #region SCADA and boxes

        /// <summary>
        /// Two monitored spots of one device are seeded with I_Sort 2 and 1, both on the same box
        /// number.
        /// </summary>
        [Fact]
        public async Task D10_WebScadaMonitoredSpots()
        {
            var devCode = K();
            var box = new TDEV_Box { C_ID = K(), C_BoxNo = K(), C_Name = "box" };
            TDEV_WebScadaDevSpot Spot(int sort) => new TDEV_WebScadaDevSpot { C_ID = K(), C_DevCode = devCode, C_BoxNo = box.C_BoxNo, I_Sort = sort, C_Status = "1" };
            Seed(box, Spot(2), Spot(1));

            using (var context = _db.NewContext())
            {
                // GetByCondition is counted inside the using block, so the query runs while the
                // context is still open.
                Assert.Equal(2, new TdevWebScadaDevSpotRepository(context).GetByCondition(s => s.C_DevCode == devCode).Count());
            }
            var search = new TdevWebScadaDevSpotSearchModel { C_DevCode = devCode, IsPagination = true, PageIndex = 2, PageSize = 1 };
            // Page 2 with size 1 returns the spot with I_Sort 2, so the list is sorted by I_Sort
            // ascending. The box is matched by C_BoxNo, which supplies C_BoxID and C_BoxName.
            var page = await Run(c => new TdevWebScadaDevSpotRepository(c).GetConditionAsync(search));
            Assert.Equal(2, search.TotalCount);
            Assert.Equal(2, page.Single().I_Sort);
            Assert.Equal((box.C_ID, "box"), (page.Single().C_BoxID, page.Single().C_BoxName));
        }

        /// <summary>
        /// Three boxes of one store share a template. The "deleted" box has status "0" and is left
        /// out, and only b is linked to a device.
        /// </summary>
        [Fact]
        public async Task D11_ControlBoxes()
        {
            var store = K();
            var template = new TDEV_BoxTemplate { C_ID = K(), C_Name = "t", C_ImagePath = "/t.png" };
            TDEV_Box Box(string name, string status) => new TDEV_Box { C_ID = K(), C_Name = name, C_StoreCode = store, C_Status = status, C_BoxTempCode = template.C_ID };
            var (a, b) = (Box("a", "1"), Box("b", "1"));
            var dev = Dev(store, "1", K());
            Seed(template, a, b, Box("deleted", "0"), dev, new TDEV_DevBox { C_ID = K(), C_BoxCode = b.C_ID, C_DevStoreCode = dev.C_ID });

            var search = new TdevBoxSearchModel { C_StoreCode = store };
            var list = await Run(c => new TdevBoxRepository(c).GetConditionAsync(search));
            Assert.Equal(new[] { "a", "b" }, list.Select(x => x.C_Name).OrderBy(n => n));
            // Every box shares the template, so any row carries the template's image path and
            // name.
            Assert.Equal(("/t.png", "t"), (list.First().C_ImagePath, list.First().C_BoxTempName));
            // Filtering by C_DeviceName returns only boxes linked to a device of that name through
            // TDEV_DevBox.
            var byDevice = await Run(c => new TdevBoxRepository(c).GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store, C_DeviceName = dev.C_Name }));
            Assert.Equal(b.C_ID, byDevice.Single().C_ID);
            // A store with no boxes gives null, not an empty list.
            Assert.Null(await Run(c => new TdevBoxRepository(c).GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = K() })));
        }

        [Fact]
        public async Task D12_DeviceBoxBinding()
        {
            var dev = Dev(K(), "1", "dev");
            var box = new TDEV_Box { C_ID = K(), C_Name = "box" };
            Seed(dev, box, new TDEV_DevBox { C_ID = K(), C_BoxCode = box.C_ID, C_DevStoreCode = dev.C_ID });
            var search = new DevBoxSearchModel { C_DevStoreCode = dev.C_ID };

            // The single link row carries both the box name and the device name.
            var link = (await Run(c => new DevBoxRepository(c).GetConditionAsync(search))).Single();
            Assert.Equal(("box", "dev"), (link.C_BoxName, link.C_DevStoreName));
            // DeleteBYDevStoreCode reports success as true, and afterwards the same search returns
            // null rather than an empty result.
            Assert.True(await Run(c => new DevBoxRepository(c).DeleteBYDevStoreCode(dev.C_ID)));
            Assert.Null(await Run(c => new DevBoxRepository(c).GetConditionAsync(search)));
        }

        [Fact]
        public async Task D13_BoxMigrations()
        {
            var box = new TDEV_Box { C_ID = K(), C_Name = "box", C_BoxNo = "NO1" };
            var from = new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = K(), C_Name = "from" };
            var to = new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = K(), C_Name = "to" };
            TDEV_DevBoxMigrate Move(string name, int day) => new TDEV_DevBoxMigrate
            { C_ID = K(), C_Name = name, C_DevBoxCode = box.C_ID, C_LastStoreCode = from.C_Code, C_CurrentStoreCode = to.C_Code, D_CreateOn = Day.AddDays(day) };
            Seed(box, from, to, Move("old", 0), Move("new", 1));
            // Page 2 with size 1 returns "old", so box migrations are listed newest first. The box
            // name and box number are joined from the box, and store names from their codes.
            var search = new dev_DevBoxMigrateSearchModel { C_DevBoxCode = box.C_ID, IsPagination = true, PageIndex = 2, PageSize = 1 };

            var old = (await Run(c => new dev_DevBoxMigrateRepository(c).GetConditionAsync(search))).Single();
            Assert.Equal(2, search.TotalCount);
            Assert.Equal(("old", "box", "NO1"), (old.C_Name, old.C_DevBoxName, old.C_BoxNo));
            Assert.Equal(("from", "to"), (old.C_LastStoreName, old.C_CurrentStoreName));
        }

        #endregion

        #region commands, instructions, handhelds

        [Fact]
        public async Task D14_Commands()
        {
            var org = new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "org" };
            var type = new TBDM_CodeDetail { C_Code = K(), C_Name = "open" };
            TDEV_Cmd Cmd(string name, int day) => new TDEV_Cmd { C_ID = K(), C_Name = name, C_Type = type.C_Code, C_OrgCode = org.C_Code, C_Status = "1", D_CreateOn = Day.AddDays(day) };
            Seed(org, type, Cmd("old", 0), Cmd("new", 1));
            // Page 1 with size 1 yields "new", so commands are newest first. The type name comes
            // from the code detail whose C_Code equals C_Type, and the organisation name from the
            // organisation.
            var search = new DevCmdSearchModel { C_OrgCode = org.C_Code.ToString(), IsPagination = true, PageIndex = 1, PageSize = 1 };

            var cmd = (await Run(c => new DevCmdRepository(c).GetConditionAsync(search))).Single();
            Assert.Equal(2, search.TotalCount);
            Assert.Equal(("new", "open", "org"), (cmd.C_Name, cmd.C_TypeName, cmd.C_OrgName));
        }

        /// <summary>
        /// Seeds one command with three instructions on one box and protocol. Instructions i0, i1
        /// and i2 have statuses "1", "1" and "0" and are created on Day, Day + 1 and Day + 2.
        /// </summary>
        private (TDEV_Cmd cmd, TDEV_Instruction[] instructions) SeedCommand()
        {
            var box = new TDEV_Box { C_ID = K(), C_Name = "box" };
            var protocol = new TBDM_CodeDetail { C_Code = K(), C_Name = "modbus" };
            var cmd = new TDEV_Cmd { C_ID = K(), C_Name = "cmd" };
            var instructions = new[] { "1", "1", "0" }.Select((status, i) => new TDEV_Instruction
            { C_ID = K(), C_Name = "i" + i, C_Status = status, C_BoxCode = box.C_ID, C_Protocol = protocol.C_Code, D_CreateOn = Day.AddDays(i) }).ToArray();
            // Index-aligned with the instructions: i0 runs second, i1 first and i2 third in the
            // command.
            var orders = new[] { 2, 1, 3 };
            Seed(new object[] { box, protocol, cmd }.Concat(instructions).Concat(instructions.Select((t, i) => new TDEV_CmdInstruction
            { C_ID = K(), C_CmdCode = cmd.C_ID, C_Instruction = t.C_ID, I_ExeOrder = orders[i], D_CreateOn = Day.AddDays(i) })).ToArray());
            return (cmd, instructions);
        }

        [Fact]
        public async Task D15_InstructionsOfCommand()
        {
            var (cmd, instructions) = SeedCommand();
            var search = new DevInstructionSearchModel { CmdCode = cmd.C_ID };

            var list = (await Run(c => new DevInstructionRepository(c).GetConditionAsync(search))).ToList();
            // The full list is newest instruction first (i2, i1, i0), whatever its status. i0, the
            // last row, carries its execution order 2 and the command code.
            Assert.Equal(new[] { "i2", "i1", "i0" }, list.Select(i => i.C_Name));
            Assert.Equal(("box", "modbus", 2, cmd.C_ID), (list[2].C_BoxName, list[2].C_ProtocolName, list[2].I_ExeOrder, list[2].C_CmdCode));
            // Only status-"1" instructions are returned, ordered by I_ExeOrder: i1 (1) then i0
            // (2). i2 is dropped because its status is "0".
            var active = await Run(c => new DevInstructionRepository(c).GetInstructionByCmdCode(search));
            Assert.Equal(new[] { ("i1", 1), ("i0", 2) }, active.Select(i => (i.C_Name, i.I_ExeOrder)));
            // 不问指令集时，属于两个指令集的指令只出现一次
            Seed(new TDEV_CmdInstruction { C_ID = K(), C_CmdCode = K(), C_Instruction = instructions[0].C_ID });
            var byBox = new DevInstructionSearchModel { C_BoxCode = instructions[0].C_BoxCode };
            // With only the box as filter, i0's two command links still yield three rows, and
            // TotalCount agrees.
            Assert.Equal(3, (await Run(c => new DevInstructionRepository(c).GetConditionAsync(byBox))).Count());
            Assert.Equal(3, byBox.TotalCount);
            // Filtering by instruction id gives exactly one row.
            Assert.Single(await Run(c => new DevInstructionRepository(c).GetConditionAsync(new DevInstructionSearchModel { C_ID = instructions[0].C_ID })));
        }

        [Fact]
        public async Task D16_CommandInstructionLinks()
        {
            var (cmd, instructions) = SeedCommand();
            // Page 1 with size 2 of the three links gives i2 then i1, the two most recently
            // created. Each link row also names its command.
            var search = new DevCmdInstructionSearchModel { C_CmdCode = cmd.C_ID, IsPagination = true, PageIndex = 1, PageSize = 2 };

            var page = await Run(c => new DevCmdInstructionRepository(c).GetConditionAsync(search));
            Assert.Equal(3, search.TotalCount);
            Assert.Equal(new[] { "i2", "i1" }, page.Select(l => l.C_InstructionName));
            Assert.Equal("cmd", page.First().C_CmdName);
            // Deleting by instruction removes i0's link only and leaves the other two links of the
            // command.
            Assert.True(await Run(c => new DevCmdInstructionRepository(c).DeleteBYInstruction(instructions[0].C_ID)));
            Assert.Equal(2, (await Run(c => new DevCmdInstructionRepository(c).GetConditionAsync(new DevCmdInstructionSearchModel { C_CmdCode = cmd.C_ID }))).Count());
            Assert.True(await Run(c => new DevCmdInstructionRepository(c).DeleteBYCmdCode(cmd.C_ID)));
            // Once every link of the command is gone, the search returns null rather than an empty
            // sequence.
            Assert.Null(await Run(c => new DevCmdInstructionRepository(c).GetConditionAsync(new DevCmdInstructionSearchModel { C_CmdCode = cmd.C_ID })));
        }

        /// <summary>
        /// Builds an organisation with two stores, and two role bindings on one handheld.
        /// </summary>
        [Fact]
        public async Task D17_HandheldTerminals()
        {
            var org = new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "org" };
            TDEV_Hand Hand(string name, int sort, string status = "1") => new TDEV_Hand { C_ID = Guid.NewGuid(), C_Name = name, C_OrgCode = org.C_Code, C_Status = status, I_Sort = sort };
            var (bound, free) = (Hand("bound", 1), Hand("free", 2));
            Seed(org, bound, free, Hand("off", 3, "0"), // 机构有两个门店：每台手持机仍只出现一次
                new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_StoreCode = K(), C_OrgCode = org.C_Code },
                new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_StoreCode = K(), C_OrgCode = org.C_Code },
                new TSYS_RoleHand { C_ID = Guid.NewGuid(), C_HandCode = bound.C_ID, C_RoleCode = Guid.NewGuid() },
                new TSYS_RoleHand { C_ID = Guid.NewGuid(), C_HandCode = bound.C_ID, C_RoleCode = Guid.NewGuid() });
            var search = new TdevHandSearchModel { C_OrgCode = org.C_Code.ToString(), IsPagination = true, PageIndex = 1, PageSize = 10 };

            // Only status-"1" handhelds count, so the total is 2, and they are listed by I_Sort.
            // bindCut counts TSYS_RoleHand rows per handheld as a long: 2 for bound, 0 for free.
            var list = (await Run(c => new dev_HandRepository(c).GetConditionAsync(search))).ToList();
            Assert.Equal(2, search.TotalCount);
            Assert.Equal(new[] { ("bound", 2L), ("free", 0L) }, list.Select(h => (h.C_Name, h.bindCut)));
            Assert.Equal("org", list[0].C_OrgName);
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Each repository is given an entity with only its key set. g is used for the GUID-keyed
        /// entities and s for the string-keyed ones, matching the type of each entity's C_ID.
        /// </summary>
        [Fact]
        public async Task D18_CrudOfPlainRepositories()
        {
            var (g, s) = (Guid.NewGuid(), K());
            await _db.CrudAsync(c => new TdevDevStoreLogRepository(c), new TDEV_DevStoreLog { C_ID = g }, g);
            await _db.CrudAsync(c => new dev_DevOpeAccountConfigRepository(c), new TDEV_DevOpeAccountConfig { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevDeviceTempArchivesRepository(c), new TDEV_DeviceTempArchives { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevDeviceTempOpsContentRepository(c), new TDEV_DeviceTempOpsContent { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevDevicePartRepository(c), new TDEV_DevicePart { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevMaintenanceTemplateRepository(c), new TDEV_MaintenanceTemplate { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevMaintenancePlanRepository(c), new TDEV_MaintenancePlan { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevMaintenancePlanContentRepository(c), new TDEV_MaintenancePlanContent { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevMaintenanceKnowledgeRepository(c), new TDEV_MaintenanceKnowledge { C_ID = g }, g);
            await _db.CrudAsync(c => new TdevWebScadaRepository(c), new TDEV_WebScada { C_ID = s }, s);
            await _db.CrudAsync(c => new TdevBoxTemplateRepository(c), new TDEV_BoxTemplate { C_ID = s }, s);
            await _db.CrudAsync(c => new TdevBoxDevSpotRepository(c), new TDEV_BoxDevSpot { C_ID = s }, s);
        }

        #endregion
    }
}
