/*
 * Integration tests that run the inspection repositories against a real database reached through
 * DbFixture. Each test builds entities with the static helpers, gives them random codes so rows
 * left by other tests cannot match its filters, and inserts them in one batch through Seed. Every
 * query then goes through With on a fresh context, so assertions see only what was committed and
 * never entities still tracked from seeding. Global statistics that cannot be filtered to one
 * store are checked as differences between readings taken before and after seeding. "Today" comes
 * from the database's CURDATE, not the client clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// The "Db" collection lets every test class in it share one DbFixture instance, and xUnit does
    /// not run tests of the same collection in parallel.
    /// </summary>
    [Collection("Db")]
    public class IspTests
    {
        /// <summary>
        /// Supplies NewContext; each call gives an independent InspectionDbContext that the caller
        /// disposes.
        /// </summary>
        private readonly DbFixture _db;

        public IspTests(DbFixture db) => _db = db;

        #region helpers
        /// <summary>
        /// Twelve hex characters taken from a new Guid give a per-run unique store, area, QR or
        /// number code. Filtering on such a code keeps rows seeded by other tests out of the
        /// results.
        /// </summary>
        private static string Code() => Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// I_Offset is set to 7 so I7 can check that the value is read back. C_Status "1" is also
        /// the status I8 filters on when it looks for the oldest spot.
        /// </summary>
        private static TISP_Spot Spot(string store, string area = null) => new TISP_Spot
        { C_Code = Guid.NewGuid(), C_StoreCode = store, C_AreaCode = area, C_Status = "1", C_Name = "spot" + Code(), C_QRCode = Code(), I_Offset = 7, D_CreateOn = DateTime.Now };

        /// <summary>
        /// When no creator is passed, C_CreateBy stays Guid.Empty, so the record has no creator
        /// user. I5 relies on this for a record that still counts toward a user's spot.
        /// </summary>
        private static TISP_Record Rec(TISP_Spot spot, string status, DateTime on, Guid by = default) => new TISP_Record
        { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_Status = status, D_CreateOn = on, C_CreateBy = by };

        private static TSYS_User User() => new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "user" + Code() };

        private static TISP_SpotUser Assign(TISP_Spot spot, TSYS_User user) => new TISP_SpotUser { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_UserCode = user.C_UserID };

        private static TISP_Content Content(int sort) => new TISP_Content { C_ID = Guid.NewGuid(), C_Name = "content" + sort, C_AlarmLevel = "A", I_Sort = sort };

        private static TISP_SpotContent Link(TISP_Spot spot, TISP_Content content) => new TISP_SpotContent { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_ContentCode = content.C_ID };

        private static TDEV_DevStore DevStore() => new TDEV_DevStore { C_ID = Guid.NewGuid().ToString(), C_Name = "dev" + Code(), C_NumberCode = Code(), C_Status = "1" };

        private static TDEV_DevSpot DevSpot(TISP_Spot spot, TDEV_DevStore store) => new TDEV_DevSpot { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_DevStoreCode = store.C_ID };

        /// <summary>
        /// Adds all rows to one context and commits them in a single SaveChangesAsync. The context
        /// is disposed at once, so later queries cannot be served from its change tracker.
        /// </summary>
        private async Task Seed(params object[] rows)
        {
            using (var context = _db.NewContext())
            {
                context.AddRange(rows);
                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Reads the database server's current date. Timestamps seeded as offsets from it fall on
        /// the same day the repository's "today" queries use, even if the client clock or time zone
        /// differs.
        /// </summary>
        private DateTime Today()
        {
            using (var context = _db.NewContext())
            {
                return (DateTime)context.Database.SqlQuery("SELECT CURDATE()").Rows[0][0];
            }
        }

        /// <summary>
        /// Runs one repository call on its own short-lived context and returns the awaited result
        /// before disposing the context. The await inside the using block keeps the context alive
        /// until the query finishes.
        /// </summary>
        private async Task<T> With<T>(Func<InspectionDbContext, Task<T>> call)
        {
            using (var context = _db.NewContext())
            {
                return await call(context);
            }
        }
        #endregion

        #region TispRecordRepository
        /// <summary>
        /// Uses three records: old (three days back, creator set, spot in area), first (today +1h,
        /// creator set, spot in area) and second (today +2h, no creator, other spot). Each search
        /// checks both the returned ids and the TotalCount the repository writes back into the
        /// model.
        /// </summary>
        [Fact]
        public async Task I1_RecordSearchByEachFilterWithPaging()
        {
            // All record times are offsets from the database date, so the Start/End case below can
            // place them on either side of a day boundary.
            var today = Today();
            string store = Code(), area = Code();
            var user = User();
            var dev = DevStore();
            TISP_Spot inArea = Spot(store, area), other = Spot(store);
            TISP_Record old = Rec(inArea, "1", today.AddDays(-3), user.C_UserID), first = Rec(inArea, "2", today.AddHours(1), user.C_UserID), second = Rec(other, "1", today.AddHours(2));
            await Seed(user, dev, inArea, other, DevSpot(inArea, dev), old, first, second);

            // The base model always carries the test's store code. Each case changes only what it
            // needs, and the expected total is checked against the model the repository mutated.
            async Task<List<Guid>> Search(Action<TispRecordSearchModel> set, int total)
            {
                var model = new TispRecordSearchModel { C_StoreCode = store };
                set(model);
                var rows = await With(c => new TispRecordRepository(c).GetRecordsConditionAsync(model));
                Assert.Equal(total, model.TotalCount);
                // Null entries are dropped before ids are compared, so the check covers only the
                // real rows.
                return rows.Where(r => r != null).Select(r => r.C_ID).ToList();
            }
            // With no extra filter, results come back newest first: second (+2h), then first
            // (+1h), then old (-3 days).
            Assert.Equal(new[] { second.C_ID, first.C_ID, old.C_ID }, await Search(m => { }, 3));
            // PageSize 2 and PageIndex 2 skip the first two of three rows and leave only old.
            // TotalCount is still 3, so it counts every matching row, not just the page.
            Assert.Equal(new[] { old.C_ID }, await Search(m => { m.IsPagination = true; m.PageSize = 2; m.PageIndex = 2; }, 3));
            Assert.Equal(new[] { first.C_ID, old.C_ID }, await Search(m => m.C_AreaCode = area, 2));
            // With the store code cleared, the device-store filter alone finds the area spot's
            // records through its DevSpot link.
            Assert.Equal(new[] { first.C_ID, old.C_ID }, await Search(m => { m.C_StoreCode = null; m.C_DevStoreCode = dev.C_ID; }, 2));
            Assert.Equal(new[] { second.C_ID }, await Search(m => m.C_SpotID = other.C_Code.ToString(), 1));
            // Start one day back excludes old. Both of today's records are returned although they
            // lie after the End instant, so End is not applied as an exact cutoff at midnight.
            Assert.Equal(new[] { second.C_ID, first.C_ID }, await Search(m => { m.Start = today.AddDays(-1); m.End = today; }, 2));
            // An unknown store gives an empty list and sets TotalCount to 0.
            Assert.Empty(await Search(m => m.C_StoreCode = Code(), 0));
            // The user filter matches C_CreateBy, so second, which has no creator, is left out.
            Assert.Equal(new[] { first.C_ID, old.C_ID }, await Search(m => m.C_UserID = user.C_UserID.ToString(), 2));

            // Without a store code, a spot filter is enough. The row carries the joined spot name
            // and the creator's user name.
            var detail = (await With(c => new TispRecordRepository(c).GetRecordsConditionAsync(new TispRecordSearchModel { C_SpotID = inArea.C_Code.ToString() }))).First();
            Assert.Equal(inArea.C_Name, detail.C_Name);
            Assert.Equal(user.C_Name, detail.C_CreateByName);
        }

        /// <summary>
        /// GetRecordAsync joins the spot and the creator and returns null for an id that does not
        /// exist.
        /// </summary>
        [Fact]
        public async Task I2_GetRecordWithSpotAndCreatorNames()
        {
            var user = User();
            var spot = Spot(Code());
            var record = Rec(spot, "2", DateTime.Now, user.C_UserID);
            await Seed(user, spot, record);
            var found = await With(c => new TispRecordRepository(c).GetRecordAsync(record.C_ID));
            Assert.Equal((spot.C_Code, "2", spot.C_Name, user.C_Name), (found.C_SpotCode, found.C_Status, found.C_Name, found.C_CreateByName));
            Assert.Null(await With(c => new TispRecordRepository(c).GetRecordAsync(Guid.NewGuid())));
        }

        /// <summary>
        /// Builds a status board for two spots in one store, each linked to the same device store.
        /// withData has today's record, a DevOps row and one product whose device has one
        /// temperature reading. abnormal has only an old record and a product whose device has one
        /// temperature reading and two pressure readings.
        /// </summary>
        [Fact]
        public async Task I3_StatusBoardWithDeviceData()
        {
            var today = Today();
            string store = Code(), config = Code(), device = Code(), pressure = Code(), device2 = Code();
            var dev = DevStore();
            TISP_Spot withData = Spot(store), abnormal = Spot(store);
            // The product links to the spot by the spot Guid as a string, and to its device and
            // readings by the device code. Each reading's config code picks the name shown on the
            // board.
            await Seed(dev, withData, abnormal, DevSpot(withData, dev), DevSpot(abnormal, dev),
                Rec(withData, "1", today.AddHours(1)), Rec(abnormal, "2", today.AddDays(-5)),
                new TMTN_DevOps { C_ID = Guid.NewGuid().ToString(), C_SpotCode = withData.C_Code, C_Status = "3", D_CreateOn = today.AddDays(-3) },
                new TPRD_Product { C_Code = Guid.NewGuid(), C_SpotCode = withData.C_Code.ToString(), C_DeviceCode = device, F_Map_X = 1.5m, F_Map_Y = 2.5m },
                new TDEV_Device { C_Code = device, C_Name = "meter", C_MachineCode = "M-1", C_Status = "1" },
                new TDEV_DevDataConfig { C_Code = config, C_Name = "temperature" },
                new TDEV_DevData { C_ID = Guid.NewGuid(), C_DeviceCode = device, C_ConfigCode = config, C_Value = "21.5", D_CreateOn = today.AddHours(1) },
                new TPRD_Product { C_Code = Guid.NewGuid(), C_SpotCode = abnormal.C_Code.ToString(), C_DeviceCode = device2 },
                new TDEV_Device { C_Code = device2, C_Name = "gauge", C_Status = "1" }, new TDEV_DevDataConfig { C_Code = pressure, C_Name = "pressure" },
                new TDEV_DevData { C_ID = Guid.NewGuid(), C_DeviceCode = device2, C_ConfigCode = config, C_Value = "30", D_CreateOn = today.AddHours(1) },
                new TDEV_DevData { C_ID = DbFixture.Low(), C_DeviceCode = device2, C_ConfigCode = pressure, C_Value = "1.0", D_CreateOn = today.AddHours(1) },
                new TDEV_DevData { C_ID = Guid.NewGuid(), C_DeviceCode = device2, C_ConfigCode = pressure, C_Value = "1.2", D_CreateOn = today.AddHours(2) });

            // The board is limited to the test's own store, so exactly the two seeded spots are
            // expected.
            var board = (await With(c => new TispRecordRepository(c).GetAllSpotRecordAsync(new AllSpotRecordSearchModel { C_StoreCode = store }))).ToList();
            Assert.Equal(2, board.Count);
            var first = board.Single(b => b.C_Code == withData.C_Code);
            // RecordStatus "1" comes from today's record and DevOspStatus "3" from the DevOps row
            // dated three days back.
            Assert.Equal(("1", "3"), (first.RecordStatus, first.DevOspStatus));
            var data = Assert.Single(first.ProductDevs);
            Assert.Equal(("temperature", "21.5", "meter", "M-1", 1.5m), (data.DevDataConfigName, data.DevDataValue, data.DevName, data.DevMachineCode, data.ProductMapX));
            var second = board.Single(b => b.C_Code == abnormal.C_Code);
            // The status comes from a record five days old, so the board is not limited to today's
            // records.
            Assert.Equal("2", second.RecordStatus);
            // Of the two pressure readings, only the later one (1.2 at +2h) is listed. Each device
            // and config pair shows its latest value: one pressure row and one temperature row.
            Assert.Equal(new[] { "pressure 1.2", "temperature 30" }, second.ProductDevs.Select(d => d.DevDataConfigName + " " + d.DevDataValue).OrderBy(x => x));
            AllSpotRecordSearchModel Page(int index) => new AllSpotRecordSearchModel { C_StoreCode = store, IsPagination = true, PageSize = 2, PageIndex = index };
            // Paging works on spots: page 1 with size 2 covers both distinct spot codes, and page
            // 2 below is empty.
            Assert.Equal(2, (await With(c => new TispRecordRepository(c).GetAllSpotRecordAsync(Page(1)))).Select(b => b.C_Code).Distinct().Count());
            Assert.Empty(await With(c => new TispRecordRepository(c).GetAllSpotRecordAsync(Page(2))));
            // A device store that matches nothing gives null, not an empty sequence.
            Assert.Null(await With(c => new TispRecordRepository(c).GetAllSpotRecordAsync(new AllSpotRecordSearchModel { C_DevStoreCode = Code() })));
        }

        /// <summary>
        /// done and open are both assigned to user in the store, and only done has a record today.
        /// done is also assigned to other. elsewhere has a record by user today but sits in another
        /// store, so the store filter must drop it.
        /// </summary>
        [Fact]
        public async Task I4_InspectorListsForToday()
        {
            var today = Today();
            var store = Code();
            var user = User();
            TSYS_User other = User();
            TISP_Spot done = Spot(store), open = Spot(store), elsewhere = Spot(Code());
            var record = Rec(done, "1", today.AddHours(1), user.C_UserID);
            var content = Content(1);
            await Seed(user, other, done, open, elsewhere, Assign(done, user), Assign(open, user), Assign(done, other), record, content, Link(done, content), Link(open, content),
                Rec(elsewhere, "1", today.AddHours(2), user.C_UserID));
            // A factory delegate, so each With call builds the repository on that call's fresh
            // context.
            var repo = (Func<InspectionDbContext, TispRecordRepository>)(c => new TispRecordRepository(c));

            // Exactly one row comes back, done, carrying today's record id and the name of the
            // user who created it. open has no record and is not part of this list.
            var latest = Assert.Single(await With(c => repo(c).GetUserSpotRecordAsync(new UserSpotRecordSearchModel { userId = user.C_UserID, C_StoreCode = store })));
            Assert.Equal((done.C_Code, record.C_ID, user.C_Name), (latest.C_Code, latest.RecordCode, latest.RecordUserName));
            Assert.Equal(done.C_Code, Assert.Single(await With(c => repo(c).GetUserTodaySpotRecordsAsync(user.C_UserID, store))).C_Code);
            // Guid.Empty stands for all users of the store. done is assigned to two users but
            // appears once, so the result is not multiplied per assignment.
            var all = Assert.Single(await With(c => repo(c).GetUserTodaySpotRecordsAsync(Guid.Empty, store)));
            Assert.Equal((record.C_ID, done.C_Code), (all.RecordCode, all.C_Code));
            // The "not" lists return the assigned spots that have no record today, here only open,
            // both for one user and for all users.
            Assert.Equal(open.C_Code, Assert.Single(await With(c => repo(c).GetUserTodayNotSpotRecordsAsync(user.C_UserID, store))).C_Code);
            Assert.Equal(open.C_Code, Assert.Single(await With(c => repo(c).GetUserTodayNotSpotRecordsAsync(Guid.Empty, store))).C_Code);
            // The call without a user or store covers every store, so other tests' rows are
            // present too. Null rows are skipped by the null-conditional, and only the row for
            // this test's record is checked.
            Assert.Equal(done.C_Code, Assert.Single(await With(c => repo(c).GetUsersTodaySpotRecordsAsync()), r => r?.RecordCode == record.C_ID).C_Code);
        }

        /// <summary>
        /// The five counters are: user's spots with a record today, user's spots without one, the
        /// same two for the whole store, and the store-less count of spots without a record today.
        /// </summary>
        [Fact]
        public async Task I5_TodayCountersWithAndWithoutRecord()
        {
            var today = Today();
            var store = Code();
            var user = User();
            TISP_Spot done = Spot(store), open = Spot(store), elsewhere = Spot(Code());
            // done's record today has no creator, yet it is expected to count for user, so a spot
            // counts by its assignment, not by who made the record. open only has a record from
            // yesterday. elsewhere is in another store and stays out of every store-filtered
            // count.
            await Seed(user, done, open, elsewhere, Assign(done, user), Assign(open, user), Assign(elsewhere, user), Rec(done, "1", today.AddHours(1)), Rec(open, "1", today.AddDays(-1)));

            async Task<int[]> Counters() => await With(async c =>
            {
                var repo = new TispRecordRepository(c);
                return new[] { await repo.GetUserTodaySpotRecordCountAsync(user.C_UserID, store), await repo.GetUserTodayNotSpotRecordCountAsync(user.C_UserID, store),
                    await repo.GetAllTodaySpotRecordCountAsync(store), await repo.GetAllTodayNotSpotRecordCountAsync(store), await repo.GetAllTodayNotSpotRecordCountAsync() };
            });
            // The fifth counter spans all stores, so only its change is asserted, not its value.
            var before = await Counters();
            Assert.Equal(new[] { 1, 1, 1, 1 }, before.Take(4));
            // A record on open today, even with status "2", moves open from the without-record
            // counts to the with-record counts.
            await Seed(Rec(open, "2", today.AddHours(2), user.C_UserID));
            var after = await Counters();
            // Worked numbers: 1+1 with-record gives 2, 1-1 without-record gives 0, and the global
            // without-record count drops by exactly one.
            Assert.Equal(new[] { 2, 0, 2, before[3] - 1, before[4] - 1 }, after);
        }

        /// <summary>
        /// Seeds one spot with two records today (status "1" and "2"), one from yesterday, and
        /// three items on today's status "2" record. It then checks the store-wide and the
        /// store-filtered dashboard figures.
        /// </summary>
        [Fact]
        public async Task I6_DashboardStatisticsPerStoreAndOverall()
        {
            var today = Today();
            var store = Code();
            var spot = Spot(store);
            TISP_Record normal = Rec(spot, "1", today.AddHours(1)), abnormal = Rec(spot, "2", today.AddHours(2)), yesterday = Rec(spot, "1", today.AddDays(-1));
            // The three item statuses "0", "2" and "3" each add one to exactly one of Abnormal,
            // ConfirmAbnormal and Recovery, and none to Normal, as the assertions below show.
            var items = new[] { "0", "2", "3" }.Select(s => new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = abnormal.C_ID.ToString(), C_Status = s, D_CreateOn = today.AddHours(2) });
            // The statistics key each day by a yyyyMMdd string, so today is formatted the same way
            // to find its entry.
            string day = today.ToString("yyyyMMdd");

            // Collects the unfiltered figures in a fixed order as one array. Since they include
            // every test's data, only the difference made by this test's seeding is meaningful.
            async Task<decimal[]> Overall() => await With(async c =>
            {
                var repo = new TispRecordRepository(c);
                var days = (await repo.GetRecords30DaysStatisticsAsync()).Single(d => d.SpecificDay == day);
                var alarms = (await repo.GetAlarmRecovery7DaysStatisticsAsync()).Single(d => d.SpecificDay == day);
                var spots = await repo.GetTodaySpotStatisticsAsync();
                var contents = await repo.GetTodaySpotContentStatisticsAsync();
                var months = await repo.GetRecord12MonthStatisticsAsync();
                return new[] { days.Normal, days.Abnormal, days.Total, alarms.Alarm, alarms.Recovery, spots.Normal, spots.Abnormal,
                    contents.Abnormal, contents.Recovery, contents.ConfirmAbnormal, months.Sum(m => m.RecordCount), months.Count() };
            });
            // Read before the rows exist, so the subtraction below isolates this test's
            // contribution.
            var before = await Overall();
            await Seed(new object[] { spot, normal, abnormal, yesterday }.Concat(items).ToArray());
            var after = await Overall();
            // Expected deltas in array order: today's normal, abnormal and total 1, 1, 2; alarm
            // and recovery 1 each; spots 1 and 1; content figures 1, 1, 1; three records added to
            // the twelve-month sum; and an unchanged month count.
            Assert.Equal(new decimal[] { 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, 3, 0 }, after.Zip(before, (a, b) => a - b));
            // The twelve-month statistics always have twelve entries, whatever data exists.
            Assert.Equal(12, after[11]);

            var repository = (Func<InspectionDbContext, TispRecordRepository>)(c => new TispRecordRepository(c));
            var thirty = (await With(c => repository(c).GetRecords30DaysStatisticsAsync(store))).ToList();
            // The store-filtered thirty-day series still has thirty entries, one per day, even
            // though only two days have records.
            Assert.Equal(30, thirty.Count);
            Assert.Equal((1m, 1m, 2L), thirty.Where(d => d.SpecificDay == day).Select(d => (d.Normal, d.Abnormal, d.Total)).Single());
            // Yesterday's status "1" record is counted as Normal on its own day, which shows
            // status "1" maps to Normal.
            Assert.Equal(1m, thirty.Single(d => d.SpecificDay == today.AddDays(-1).ToString("yyyyMMdd")).Normal);
            var seven = (await With(c => repository(c).GetAlarmRecovery7DaysStatisticsAsync(store))).ToList();
            Assert.Equal((7, 1m, 1m), (seven.Count, seven.Single(d => d.SpecificDay == day).Alarm, seven.Single(d => d.SpecificDay == day).Recovery));
            var spots = await With(c => repository(c).GetTodaySpotStatisticsAsync(store));
            Assert.Equal((1m, 1m), (spots.Normal, spots.Abnormal));
            var contents = await With(c => repository(c).GetTodaySpotContentStatisticsAsync(store));
            // These match the item deltas above, now for the test's own store alone.
            Assert.Equal((0m, 1m, 1m, 1m), (contents.Normal, contents.Abnormal, contents.ConfirmAbnormal, contents.Recovery));
            var months = (await With(c => repository(c).GetRecord12MonthStatisticsAsync(store))).ToList();
            Assert.Equal((12, 3m), (months.Count, months.Sum(m => m.RecordCount)));
        }
        #endregion

        #region TispSpotRepository
        /// <summary>
        /// Seeds a spot with a device-store link and two contents, then looks it up by scanned
        /// code.
        /// </summary>
        [Fact]
        public async Task I7_SpotLookupByScannedCode()
        {
            var store = Code();
            var spot = Spot(store);
            var dev = DevStore();
            TISP_Content first = Content(1), second = Content(2);
            await Seed(spot, dev, DevSpot(spot, dev), first, second, Link(spot, first), Link(spot, second));
            var repo = (Func<InspectionDbContext, TispSpotRepository>)(c => new TispSpotRepository(c));

            var found = await With(c => repo(c).GetSpotByQRCodeAsync(spot.C_QRCode, store));
            Assert.Equal((spot.C_Code, spot.C_Name, 7), (found.C_Code, found.C_Name, found.I_Offset));
            // A correct QR code in the wrong store gives null, so the lookup needs both to match.
            Assert.Null(await With(c => repo(c).GetSpotByQRCodeAsync(spot.C_QRCode, Code())));
            // Either the spot's QR code or the device store's number code resolves to the same
            // spot and device-store details.
            foreach (var code in new[] { spot.C_QRCode, dev.C_NumberCode })
            {
                var withDev = await With(c => repo(c).GetDevStoreByQRCodeAsync(code, store));
                Assert.Equal((spot.C_Code, dev.C_ID, dev.C_Name, dev.C_NumberCode), (withDev.C_Code, withDev.C_DevStoreCode, withDev.C_DevStoreName, withDev.C_DevNumberCode));
            }
            // The spot comes back once, with both linked contents collected in SpotContentList.
            // They are compared sorted, so their order is not part of the contract.
            var contents = Assert.Single(await With(c => repo(c).GetSpotContentsByQRCodeAsync(spot.C_QRCode)));
            Assert.Equal(spot.C_Name, contents.C_Name);
            Assert.Equal(new[] { first.C_ID, second.C_ID }.OrderBy(x => x), contents.SpotContentList.Select(x => x.C_ContentId).OrderBy(x => x));
            // An unknown code throws a plain Exception with this exact message instead of
            // returning null, unlike the other lookups.
            var error = await Assert.ThrowsAsync<Exception>(() => With(c => repo(c).GetSpotContentsByQRCodeAsync(Code())));
            Assert.Equal("没有数据记录", error.Message);
        }

        /// <summary>
        /// GetTispSpotJoinContent returns a queryable that the test filters and runs itself.
        /// GetAllSpotBySqlAsync is compared with the oldest active spot.
        /// </summary>
        [Fact]
        public async Task I8_SpotLists()
        {
            var spot = Spot(Code());
            TISP_Content first = Content(1), second = Content(2);
            await Seed(spot, first, second, Link(spot, first), Link(spot, second));
            using (var context = _db.NewContext())
            {
                var repo = new TispSpotRepository(context);
                var joined = repo.GetTispSpotJoinContent().Where(s => s.C_Code == spot.C_Code).ToList();
                Assert.Equal(2, joined.Count);
                // A one-second tolerance allows for the database storing D_CreateOn at lower
                // precision than the in-memory value.
                Assert.All(joined, s => Assert.Equal(spot.D_CreateOn, s.D_CreateOn, TimeSpan.FromSeconds(1)));
                // The returned spot is checked by creation time, not by code, so any spot that
                // ties for the earliest time satisfies the test.
                var earliest = await repo.GetAllSpotBySqlAsync();
                var oldest = context.TISP_Spot.Where(s => s.C_Status == "1").Min(s => s.D_CreateOn);
                Assert.Equal(oldest, context.TISP_Spot.Single(s => s.C_Code == earliest.C_Code).D_CreateOn);
            }
        }
        #endregion

        #region TispSpotUserRepository
        /// <summary>
        /// Assigns users one and two to spotA and user one to spotB through the repository itself,
        /// then reads the assignments back by spot, by user, by page and by search model.
        /// </summary>
        [Fact]
        public async Task I9_SpotInspectorAssignment()
        {
            // The store's C_Code is the same code the spots use, which lets GetByUserIdAsync
            // attach the store name.
            var store = new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = Code(), C_Name = "store" };
            TSYS_User one = User(), two = User();
            TISP_Spot spotA = Spot(store.C_Code), spotB = Spot(store.C_Code);
            await Seed(store, one, two, spotA, spotB);
            using (var context = _db.NewContext())
            {
                var repo = new TispSpotUserRepository(context);
                // Create only stages rows; SaveAsync commits them and reports true.
                foreach (var row in new[] { Assign(spotA, one), Assign(spotA, two), Assign(spotB, one) }) repo.Create(row);
                Assert.True(await repo.SaveAsync());
            }
            var repository = (Func<InspectionDbContext, TispSpotUserRepository>)(c => new TispSpotUserRepository(c));

            Assert.Equal(new[] { one.C_Name, two.C_Name }.OrderBy(n => n), (await With(c => repository(c).GetBySpotIdAsync(spotA.C_Code))).Select(u => u.C_UserName).OrderBy(n => n));
            var stores = Assert.Single(await With(c => repository(c).GetByUserIdAsync(one.C_UserID)));
            // user one's two spots are grouped under their single store.
            Assert.Equal((store.C_Code, "store", 2), (stores.StoreCode, stores.StoreName, stores.SpotUserList.Count));
            // int.MaxValue as page size with page 1 fetches everything. All three assignments are
            // present among other tests' rows, which may include nulls.
            Assert.Equal(3, (await With(c => repository(c).GetAsyncByPage(int.MaxValue, 1))).Count(u => u?.C_SpotCode == spotA.C_Code || u?.C_SpotCode == spotB.C_Code));
            var grouped = (await With(c => repository(c).GetGroupBySpotAsyncByPage(int.MaxValue, 1))).ToList();
            Assert.Equal(2, grouped.Single(s => s.C_SpotID == spotA.C_Code).SpotUserList.Count);
            var all = grouped.Select(s => s.C_SpotID).ToList();
            var paged = new List<Guid>();
            // With page size 1, pages are read until one past the last. Concatenated, they must
            // equal the full list in the same order, so the ordering is stable and the extra page
            // adds nothing.
            for (var page = 1; page <= all.Count + 1; page++) paged.AddRange((await With(c => repository(c).GetGroupBySpotAsyncByPage(1, page))).Select(s => s.C_SpotID));
            Assert.Equal(all, paged);
            // A page index far beyond the data gives an empty result.
            Assert.Empty(await With(c => repository(c).GetGroupBySpotAsyncByPage(1, int.MaxValue)));

            // The search-model overload returns the total count of groups plus the rows. Filtering
            // by spotA gives one group holding both users.
            var bySpot = await With(c => repository(c).GetGroupBySpotAsyncByPage(new TispSpotUserSearchModel { SpotId = spotA.C_Code.ToString() }));
            Assert.Equal((1, 2), (bySpot.Totals, bySpot.Rows.Single().SpotUserList.Count));
            // user one is on two spots, so Totals is 2. Page 2 of size 1 holds just one of them.
            var byUser = await With(c => repository(c).GetGroupBySpotAsyncByPage(new TispSpotUserSearchModel { UserId = one.C_UserID.ToString(), IsPagination = true, PageSize = 1, PageIndex = 2 }));
            Assert.Equal((2, 1), (byUser.Totals, byUser.Rows.Count));

            // These return counts: one pairing of spotA with two, one assignment removed for two,
            // then spotA's remaining one, which leaves spotA with no one.
            Assert.Equal(1, await With(c => repository(c).GetBySpotIdAndUserIdAsync(spotA.C_Code, two.C_UserID)));
            Assert.Equal(1, await With(c => repository(c).DeleteByUserIdAsync(two.C_UserID)));
            Assert.Equal(1, await With(c => repository(c).DeleteBySpotIdAsync(spotA.C_Code)));
            Assert.Equal(0, await With(c => repository(c).GetBySpotIdAndUserIdAsync(spotA.C_Code, one.C_UserID)));
        }
        #endregion

        #region regions and routes
        /// <summary>
        /// Regions are created through their own repository. Two spots are linked to region
        /// "north", and "empty" has no links.
        /// </summary>
        [Fact]
        public async Task I10_RegionsAndTheirSpots()
        {
            var user = User();
            TISP_Region region = new TISP_Region { C_ID = Guid.NewGuid(), C_Name = "north", C_Status = "1" }, empty = new TISP_Region { C_ID = Guid.NewGuid(), C_Name = "empty", C_Status = "1" };
            TISP_Spot spotA = Spot(Code()), spotB = Spot(Code());
            using (var context = _db.NewContext())
            {
                var regions = new TispRegionRepository(context);
                regions.Create(region);
                regions.Create(empty);
                Assert.True(await regions.SaveAsync());
            }
            // Two records on spotA: one at the database midnight with its id from DbFixture.Low(),
            // and a later one with status "2".
            var stale = Rec(spotA, "1", Today());
            stale.C_ID = DbFixture.Low();
            await Seed(user, spotA, spotB, stale, Rec(spotA, "2", Today().AddHours(1)),
                new TISP_SpotRegion { C_ID = Guid.NewGuid(), C_RegionCode = region.C_ID, C_SpotCode = spotA.C_Code, C_CreateBy = user.C_UserID, D_CreateOn = DateTime.Now },
                new TISP_SpotRegion { C_ID = Guid.NewGuid(), C_RegionCode = region.C_ID, C_SpotCode = spotB.C_Code, C_CreateBy = user.C_UserID, D_CreateOn = DateTime.Now });
            var repo = (Func<InspectionDbContext, TispSpotRegionRepository>)(c => new TispSpotRegionRepository(c));
            var search = new TispSpotRegionSearchModel { RegionId = region.C_ID.ToString() };

            var page = await With(c => repo(c).GetSpotRegionsAsyncByPage(search));
            Assert.Equal((1, "north", user.C_Name, 2), (page.Totals, page.Rows[0].C_RegionName, page.Rows[0].C_UserName, page.Rows[0].RegionSpotList.Count));
            var withStatus = (await With(c => repo(c).GetSpotsRegionAsyncByPage(search))).Rows.Single();
            // spotA's C_SpotStatus is "2", the later record's status, while the region row keeps
            // its own status "1".
            Assert.Equal(("1", "2"), (withStatus.C_Status, withStatus.RegionSpotList.Single(s => s.C_SpotID == spotA.C_Code).C_SpotStatus));
            var none = new TispSpotRegionSearchModel { RegionId = empty.C_ID.ToString() };
            // The two lookups treat a region without spots differently: one returns a row with an
            // empty spot list, the other returns null.
            Assert.Empty((await With(c => repo(c).GetSpotsRegionAsyncByPage(none))).Rows.Single().RegionSpotList);
            Assert.Null(await With(c => repo(c).GetSpotRegionsAsyncByPage(none)));
            // The two spot links are removed before the region itself, and both deletes report
            // success.
            Assert.Equal(2, await With(c => repo(c).DeleteByRegionIdAsync(region.C_ID)));
            Assert.True(await With(c => new TispRegionRepository(c).DeleteAsync(region.C_ID)));
        }

        /// <summary>
        /// Links two spots of one store to a route, then searches by route and spot, by store and
        /// name, and deletes the links.
        /// </summary>
        [Fact]
        public async Task I11_RoutesAndTheirSpots()
        {
            var store = Code();
            var user = User();
            var route = new TISP_Route { C_ID = Guid.NewGuid(), C_Name = "morning round", C_Status = "1", C_StoreCode = store };
            TISP_Spot spotA = Spot(store), spotB = Spot(store);
            using (var context = _db.NewContext())
            {
                var routes = new TispRouteRepository(context);
                routes.Create(route);
                Assert.True(await routes.SaveAsync());
            }
            await Seed(user, spotA, spotB,
                new TISP_SpotRoute { C_ID = Guid.NewGuid(), C_RouteCode = route.C_ID, C_SpotCode = spotA.C_Code, C_CreateBy = user.C_UserID, D_CreateOn = DateTime.Now },
                new TISP_SpotRoute { C_ID = Guid.NewGuid(), C_RouteCode = route.C_ID, C_SpotCode = spotB.C_Code, C_CreateBy = user.C_UserID, D_CreateOn = DateTime.Now });
            var repo = (Func<InspectionDbContext, TispSpotRouteRepository>)(c => new TispSpotRouteRepository(c));

            // Filtering by both route and spot narrows RouteSpotList to spotB alone. The row also
            // carries the creator's name.
            var page = await With(c => repo(c).GetSpotRoutesAsyncByPage(new TispSpotRouteSearchModel { RouteId = route.C_ID.ToString(), SpotId = spotB.C_Code.ToString() }));
            Assert.Equal((1, user.C_Name, spotB.C_Code), (page.Totals, page.Rows[0].C_UserName, page.Rows[0].RouteSpotList.Single().C_SpotID));
            // RouteName "morning" finds the route named "morning round", so the name filter
            // matches on part of the name.
            var byStore = await With(c => repo(c).GetSpotsRouteAsyncByPage(new TispSpotRouteSearchModel { C_StoreCode = store, RouteName = "morning", IsPagination = true, PageSize = 10, PageIndex = 1 }));
            Assert.Equal((1, "1", 2), (byStore.Totals, byStore.Rows[0].C_Status, byStore.Rows[0].RouteSpotList.Count));
            // A store with no routes gives null, not an empty page.
            Assert.Null(await With(c => repo(c).GetSpotsRouteAsyncByPage(new TispSpotRouteSearchModel { C_StoreCode = Code() })));
            // Deleting by route removes only the two link rows. The route itself is still found by
            // id afterwards.
            Assert.Equal(2, await With(c => repo(c).DeleteByRouteIdAsync(route.C_ID)));
            Assert.Equal("morning round", (await With(c => new TispRouteRepository(c).GetByIdAsync(route.C_ID))).C_Name);
        }
        #endregion

        #region contents, reports, content groups
        /// <summary>
        /// Contents are seeded in the order sort 2, 1, 3 to show that results follow I_Sort, not
        /// insertion order.
        /// </summary>
        [Fact]
        public async Task I12_SpotContents()
        {
            var spot = Spot(Code());
            TISP_Content late = Content(2), early = Content(1), third = Content(3);
            await Seed(spot, late, early, third, Link(spot, late), Link(spot, early), Link(spot, third));
            using (var context = _db.NewContext())
            {
                var repo = new TispSpotContentRepository(context);
                // GetBySpotCodeAsync is used without await and enumerated directly. Its results
                // come ordered by content sort value.
                Assert.Equal(new[] { early.C_ID, late.C_ID, third.C_ID }, repo.GetBySpotCodeAsync(spot.C_Code).Select(c => c.C_ID));
                // The condition deletes just the link to early, and the same context then reads
                // the remaining two.
                await repo.DeleteByConditionAsync(x => x.C_SpotCode == spot.C_Code && x.C_ContentCode == early.C_ID);
                Assert.Equal(new[] { late.C_ID, third.C_ID }, repo.GetBySpotCodeAsync(spot.C_Code).Select(c => c.C_ID));
                Assert.Equal(2, await repo.DeleteBySpotIdAsync(spot.C_Code));
                Assert.Empty(repo.GetBySpotCodeAsync(spot.C_Code));
            }
        }

        /// <summary>
        /// Three reports in one store: older (type 1, two days back), newer (type 2) and hidden
        /// (type 1 with status "0", same name as older).
        /// </summary>
        [Fact]
        public async Task I13_ReportListWithFiltersAndPaging()
        {
            var store = Code();
            var dev = DevStore();
            var now = new DateTime(2024, 5, 6, 10, 0, 0);
            TISP_Report Report(string name, int type, string status, int hours) => new TISP_Report
            { G_ID = Guid.NewGuid(), C_Name = name, I_Type = type, C_GroupName = "g" + type, C_StoreCode = store, C_DevStoreCode = dev.C_ID, C_Status = status, D_CreateTime = now.AddHours(hours) };
            // hidden is expected in no result, not even the name filter for "daily", so status "0"
            // reports are excluded.
            TISP_Report older = Report("daily", 1, "1", -48), newer = Report("weekly", 2, "1", 0), hidden = Report("daily", 1, "0", 0);
            await Seed(dev, older, newer, hidden);

            async Task<List<Guid>> Search(Action<ReportSearchModel> set, int total)
            {
                var model = new ReportSearchModel { StoreCode = store };
                set(model);
                var rows = await With(c => new ReportRepository(c).GetWithoutReportData(model));
                Assert.Equal(total, model.TotalCount);
                return rows.Where(r => r != null).Select(r => r.G_ID).ToList();
            }
            // Newest first, and TotalCount counts only the two visible reports.
            Assert.Equal(new[] { newer.G_ID, older.G_ID }, await Search(m => { }, 2));
            // Page 2 of size 1 holds the second row, older, while TotalCount stays at 2.
            Assert.Equal(new[] { older.G_ID }, await Search(m => { m.IsPagination = true; m.PageSize = 1; m.PageIndex = 2; }, 2));
            Assert.Equal(new[] { older.G_ID }, await Search(m => m.C_Name = "daily", 1));
            Assert.Equal(new[] { newer.G_ID }, await Search(m => m.I_Type = 2, 1));
            Assert.Equal(new[] { newer.G_ID }, await Search(m => m.C_GroupName = "g2", 1));
            Assert.Equal(new[] { older.G_ID }, await Search(m => m.Id = older.G_ID.ToString(), 1));
            // A window one hour either side of the fixed time, given as UTC offsets, includes
            // newer only.
            Assert.Equal(new[] { newer.G_ID }, await Search(m => { m.Start = new DateTimeOffset(now.AddHours(-1), TimeSpan.Zero); m.End = new DateTimeOffset(now.AddHours(1), TimeSpan.Zero); }, 1));
            Assert.Empty(await Search(m => m.StoreCode = Code(), 0));

            // A search by id alone, without a store, returns the row joined with the device
            // store's name and number code.
            var row = (await With(c => new ReportRepository(c).GetWithoutReportData(new ReportSearchModel { Id = newer.G_ID.ToString() }))).Single();
            Assert.Equal((dev.C_Name, dev.C_NumberCode, store), (row.C_DevName, row.C_DevNumber, row.C_StoreCode));
        }

        /// <summary>
        /// Two contents in one group and one in another. Reading and deleting by group must not
        /// touch the other group.
        /// </summary>
        [Fact]
        public async Task I14_ContentGroupItems()
        {
            Guid group = Guid.NewGuid(), other = Guid.NewGuid();
            TISP_Content late = Content(2), early = Content(1);
            TISP_ContentGroupItem Item(Guid g, TISP_Content c) => new TISP_ContentGroupItem { G_ID = Guid.NewGuid(), G_ContentGroupCode = g, G_ContentCode = c.C_ID };
            await Seed(late, early, Item(group, late), Item(group, early), Item(other, early));
            using (var context = _db.NewContext())
            {
                var repo = new TispContentGroupItemRepository(context);
                var items = (await repo.GetContentGroupItemByGroupIdAsync(group)).ToList();
                // Items come ordered by content sort value, early first, and carry the joined
                // content name built by the Content helper.
                Assert.Equal(new[] { early.C_ID, late.C_ID }, items.Select(i => i.G_ContentCode));
                Assert.Equal(new[] { "content1", "content2" }, items.Select(i => i.ContentName));
                // Deleting the group removes its two items and reports that count. The other
                // group's single item is still there afterwards.
                Assert.Equal(2, await repo.DeleteByGroupIdAsync(group));
                Assert.Empty(await repo.GetContentGroupItemByGroupIdAsync(group));
                Assert.Single(await repo.GetContentGroupItemByGroupIdAsync(other));
            }
        }
        #endregion
    }
}
