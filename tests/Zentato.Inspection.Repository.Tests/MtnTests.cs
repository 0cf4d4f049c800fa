/*
 * Runs the MTN repositories against a real database shared through a fixture, with one scenario
 * per test. Each test seeds its own rows under fresh random codes, so its filters see only what it
 * wrote even though other tests use the same database. Timestamps come from the database clock, so
 * they match the date windows the queries compute. Helpers build a scene (a store with one device,
 * one spot, a link between the two and a user) and then hang work orders, repair orders, alarm
 * orders and pushes on it. Push mail is checked against a local SMTP server whose host and port
 * reach the code through environment variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using netDumbster.smtp;
using Newtonsoft.Json;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.MTN;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// xUnit gives every class in the "Db" collection one shared DbFixture and never runs those
    /// classes in parallel, so no other class changes the rows or the environment variables that
    /// M15 sets while a test runs.
    /// </summary>
    [Collection("Db")]
    public class MtnTests
    {
        private readonly DbFixture _db;

        /// <summary>
        /// xUnit passes in the collection's fixture, and each test asks it for fresh contexts
        /// through NewContext.
        /// </summary>
        public MtnTests(DbFixture db) => _db = db;

        #region seeding helpers

        /// <summary>
        /// Twelve hex characters of a new GUID, used as store, device, order and message keys, so
        /// that filtering on them picks out only this test's rows.
        /// </summary>
        private static string Code() => Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Saves rows of any mix of entity types in one SaveChanges on a context of its own, then
        /// disposes it, so the context that later runs the query starts with nothing tracked.
        /// </summary>
        private void Seed(params object[] rows)
        {
            using (var context = _db.NewContext())
            {
                context.AddRange(rows);
                context.SaveChanges();
            }
        }

        /// <summary>A value of the database clock, e.g. "NOW()" or "DATE_SUB(CURDATE(), INTERVAL 1 MONTH)".</summary>
        private DateTime DbTime(string expression)
        {
            // The expression is placed after SELECT and the first cell of the first row is cast to
            // DateTime, so it must be a SQL expression that yields a date or datetime.
            using (var context = _db.NewContext())
            {
                return (DateTime)context.Database.SqlQuery("SELECT " + expression).Rows[0][0];
            }
        }

        /// <summary>A store with one device (TDEV_DevStore) on one spot, and a user.</summary>
        private class Scene
        {
            /// <summary>
            /// Store code shared by the device and the spot; queries filtered by store see only
            /// this scene.
            /// </summary>
            public string Store = Code();
            public TDEV_DevStore Dev;
            public TISP_Spot Spot;
            /// <summary>
            /// Active user (status "1") who is creator, updater and examiner of the scene's orders
            /// and records, so every name column resolves to this one name.
            /// </summary>
            public TSYS_User User = new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "user" + Code(), C_Status = "1" };
            /// <summary>
            /// The device refers to this template by the string form of its GUID; M13 reads the
            /// template's image path through that reference.
            /// </summary>
            public TDEV_DeviceTemplate Template = new TDEV_DeviceTemplate { C_ID = Guid.NewGuid(), C_ImagePath = "tpl.png" };

            public Scene()
            {
                // The device's name, id and C_Url are what later results return as device name,
                // device code and device image.
                Dev = new TDEV_DevStore { C_ID = Code(), C_Name = "dev" + Code(), C_NumberCode = "N1", C_StoreCode = Store, C_Status = "1", C_Url = "dev.png", C_DevTempCode = Template.C_ID.ToString() };
                // The random QR code makes a search by QR code hit only this spot.
                Spot = new TISP_Spot { C_Code = Guid.NewGuid(), C_StoreCode = Store, C_Status = "1", C_Name = "spot" + Code(), C_QRCode = Code() };
            }
        }

        private Scene NewScene()
        {
            // Besides the scene's own rows, a TDEV_DevSpot row joins spot to device; work orders
            // point only at the spot, so results reach the device through this link.
            var scene = new Scene();
            Seed(scene.Dev, scene.Spot, scene.User, scene.Template,
                new TDEV_DevSpot { C_ID = Guid.NewGuid(), C_SpotCode = scene.Spot.C_Code, C_DevStoreCode = scene.Dev.C_ID });
            return scene;
        }

        /// <summary>
        /// A work order is tied to the scene's spot, not to a device, and gets the same creation
        /// and last-update time.
        /// </summary>
        private TMTN_DevOps Order(Scene scene, string status, DateTime createOn) =>
            new TMTN_DevOps { C_ID = Code(), C_Name = "order" + Code(), C_Status = status, C_SpotCode = scene.Spot.C_Code, D_CreateOn = createOn, D_LastUpdatedOn = createOn, C_CreateBy = scene.User.C_UserID };

        /// <summary>
        /// A repair order points at the device directly, with the scene user as both creator and
        /// last updater.
        /// </summary>
        private TMTN_RepairOrder Repair(Scene scene, string status, DateTime createOn) =>
            new TMTN_RepairOrder { C_ID = Code(), C_Name = "repair" + Code(), C_Status = status, C_DevStoreCode = scene.Dev.C_ID, D_CreateOn = createOn, D_LastUpdatedOn = createOn, C_CreateBy = scene.User.C_UserID, C_LastUpdatedBy = scene.User.C_UserID };

        /// <summary>A work order with one content of the spot and two records (the first with two images).</summary>
        private (TMTN_DevOps order, TMTN_DevOpsContent content, TMTN_DevOpsRecord[] records) WorkOrder(Scene scene)
        {
            // The two records are created 2 and 1 minutes before the database's now, so records[0]
            // is the older one and ordering checks can rely on it.
            var now = DbTime("NOW()");
            var order = Order(scene, "2", now);
            // The content is linked to the scene's spot in the Seed call below; M6 adds a second
            // spot to the same content.
            var content = new TMTN_DevOpsContent { C_ID = Guid.NewGuid(), C_Name = "clean", C_AlarmLevel = "1", I_Sort = 1 };
            var records = new[] { now.AddMinutes(-2), now.AddMinutes(-1) }.Select(t => new TMTN_DevOpsRecord
            {
                C_ID = Guid.NewGuid(), C_DevOpsCode = order.C_ID, C_SpotDevOpsContentCode = content.C_ID, C_Record = "ok", C_Status = "1",
                C_SolidWaste = "{}", D_CreateOn = t, C_CreateBy = scene.User.C_UserID
            }).ToArray();
            // Both images point at records[0] through C_DevOpsContentCode, so records[1] has no
            // images; M6 relies on that split.
            Seed(order, content, records[0], records[1],
                new TMTN_SpotDevOpsContent { C_ID = Guid.NewGuid(), C_SpotCode = scene.Spot.C_Code, C_DevOpsContentCode = content.C_ID },
                new TMTN_DevOpsRecordApp { C_ID = Code(), C_DevOpsContentCode = records[0].C_ID, C_Url = "a.png", C_Name = "a" },
                new TMTN_DevOpsRecordApp { C_ID = Code(), C_DevOpsContentCode = records[0].C_ID, C_Url = "b.png", C_Name = "b" });
            return (order, content, records);
        }

        #endregion

        #region devops work orders and records

        /// <summary>
        /// Seeds one status-1 order, two status-4 orders and a status-2 order seven months old. The
        /// expected Approval 1 and Complete 2 match statuses 1 and 4, and the old order lands in
        /// none of the four counts.
        /// </summary>
        [Fact]
        public async Task M1_DevOpsStatusPieOfStore()
        {
            var scene = NewScene();
            var now = DbTime("NOW()");
            Seed(Order(scene, "1", now), Order(scene, "4", now), Order(scene, "4", now), Order(scene, "2", now.AddMonths(-7)));
            using (var context = _db.NewContext())
            {
                var pie = await new TmtnDevOperateRecordRepository(context).GetDevOpsStatisticsAsync(scene.Store);
                Assert.Equal(new decimal[] { 1, 0, 0, 2 }, new[] { pie.Approval, pie.Confirm, pie.RepairOn, pie.Complete });
            }
        }

        [Fact]
        public async Task M2_SpotDevOpsContents()
        {
            var scene = NewScene();
            // Sort values 2 and 1 are seeded in that order under the names c2 and c1. The expected
            // c1, c2 therefore shows that the list is ordered by I_Sort and not by insertion.
            var contents = new[] { 2, 1 }.Select(i => new TMTN_DevOpsContent { C_ID = Guid.NewGuid(), C_Name = "c" + i, I_Sort = i }).ToArray();
            Seed(contents.Cast<object>().Concat(contents.Select(c => new TMTN_SpotDevOpsContent { C_ID = Guid.NewGuid(), C_SpotCode = scene.Spot.C_Code, C_DevOpsContentCode = c.C_ID })).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new TmtnSpotDevOpsContentRepository(context);
                Assert.Equal(new[] { "c1", "c2" }, repository.GetBySpotCodeAsync(scene.Spot.C_Code.ToString()).Select(c => c.C_Name));
                // The delete reports the two spot-to-content link rows it removed, and afterwards
                // the spot lists no contents.
                Assert.Equal(2, await repository.DeleteBySpotIdAsync(scene.Spot.C_Code.ToString()));
                Assert.Empty(repository.GetBySpotCodeAsync(scene.Spot.C_Code.ToString()));
            }
        }

        [Fact]
        public async Task M3_DeleteRecordImages()
        {
            // Two images carry the same record id and a third carries another, so the delete must
            // count only the two matching rows.
            var record = Guid.NewGuid();
            Seed(new TMTN_DevOpsRecordApp { C_ID = Code(), C_DevOpsRecordCode = record }, new TMTN_DevOpsRecordApp { C_ID = Code(), C_DevOpsRecordCode = record },
                new TMTN_DevOpsRecordApp { C_ID = Code(), C_DevOpsRecordCode = Guid.NewGuid() });
            using (var context = _db.NewContext())
            {
                Assert.Equal(2, await new TmtnDevOpsRecordAppRepository(context).DeleteByRecordItemIdAsync(record));
            }
        }

        [Fact]
        public async Task M4_WorkOrderList()
        {
            var scene = NewScene();
            var (order, _, _) = WorkOrder(scene);
            using (var context = _db.NewContext())
            {
                // The order has status "2" and must still match the "!1" status filter. With
                // paging on, the total goes into search.TotalCount, which is why the count is read
                // back from the search object.
                var search = new TmtnDevOpsDetailSearchModel { C_StoreCode = scene.Store, DevOpsStatus = "!1", C_DevOpsCode = order.C_ID, IsPagination = true, PageIndex = 1, PageSize = 10 };
                var row = Assert.Single(await new TmtnDevOpsRecordRepository(context).GetDevOpsAsync(search));
                Assert.Equal(1, search.TotalCount);
                // Device name and code come through the device-spot link, the spot name through
                // C_Name and the creator name through the user.
                Assert.Equal((order.C_ID, order.C_Name, "2", scene.Dev.C_Name, scene.Dev.C_ID, scene.Spot.C_Name, scene.User.C_Name),
                    (row.C_DevOpsCode, row.DevOpsName, row.DevOpsStatus, row.DevStoreName, row.C_DevStoreCode, row.C_Name, row.C_CreateByName));
            }
        }

        [Fact]
        public async Task M5_DevOpsRecordList()
        {
            var scene = NewScene();
            var (order, _, records) = WorkOrder(scene);
            using (var context = _db.NewContext())
            {
                // Spot (as a string), device and order are all set at once, and the two records of
                // the work order must pass every filter.
                var search = new TmtnDevOpsRecordDetailSearchModel { C_SpotID = scene.Spot.C_Code.ToString(), C_DevStoreCode = scene.Dev.C_ID, C_DevOpsCode = order.C_ID };
                var rows = (await new TmtnDevOpsRecordRepository(context).GetRecordsConditionAsync(search)).ToList();
                // Newest first: records[1], created a minute later, comes before records[0].
                Assert.Equal(new[] { records[1].C_ID, records[0].C_ID }, rows.Select(r => r.C_ID));
                Assert.Equal(2, search.TotalCount);
                // The QR code comes from the spot and the device name from the device linked to
                // it.
                Assert.Equal((scene.Dev.C_Name, scene.Spot.C_QRCode, scene.User.C_Name), (rows[0].DevStoreName, rows[0].C_QRCode, rows[0].C_CreateByName));
                // by store alone, by creator alone: this scene's records only
                foreach (var only in new[] { new TmtnDevOpsRecordDetailSearchModel { C_StoreCode = scene.Store }, new TmtnDevOpsRecordDetailSearchModel { C_UserID = scene.User.C_UserID.ToString() } })
                    Assert.Equal(new[] { records[1].C_ID, records[0].C_ID }, (await new TmtnDevOpsRecordRepository(context).GetRecordsConditionAsync(only)).Select(r => r.C_ID));
            }
        }

        [Fact]
        public async Task M6_RecordItemsWithImages()
        {
            var scene = NewScene();
            var (order, content, records) = WorkOrder(scene);
            // a second spot with the same content doubles each joined row: the images stay distinct
            Seed(new TMTN_SpotDevOpsContent { C_ID = Guid.NewGuid(), C_SpotCode = Guid.NewGuid(), C_DevOpsContentCode = content.C_ID });
            using (var context = _db.NewContext())
            {
                var repository = new TmtnDevOpsRecordRepository(context);
                // Queried by order id, the call returns a single item: the one for records[0],
                // with the content's id and name, the reporter's name and both of that record's
                // images.
                var item = Assert.Single(await repository.GetRecordItemsByRecordIdAsync(order.C_ID));
                Assert.Equal((records[0].C_ID, content.C_ID, "clean", scene.User.C_Name), (item.C_ID, item.C_SpotDevOpsContentCode, item.C_Name, item.ReportUserName));
                Assert.Equal(new[] { "a.png", "b.png" }, item.RecordImageList.Select(i => i.C_ImageURL).OrderBy(u => u));
                Assert.Equal(new[] { "a", "b" }, item.RecordImageList.Select(i => i.RecordImageName).OrderBy(n => n));

                // The grouped call returns one group with both records, oldest first. Only the
                // first record carries images, and it also carries the order name and the
                // solid-waste text.
                var group = Assert.Single(await repository.GetRecordItemsGroupByRecordIdAsync(order.C_ID));
                Assert.Equal(new[] { records[0].C_ID, records[1].C_ID }, group.Select(i => i.C_ID));
                Assert.Equal(order.C_Name, group[0].DevOpsName);
                Assert.NotNull(group[0].DevOpsRecordSolidWaste);
                Assert.Equal(new[] { "a", "b" }, group[0].RecordImageList.Select(i => i.RecordImageName).OrderBy(n => n));
                Assert.Empty(group[1].RecordImageList);

                // An unknown id makes both calls return null instead of an empty list.
                Assert.Null(await repository.GetRecordItemsByRecordIdAsync(Code()));
                Assert.Null(await repository.GetRecordItemsGroupByRecordIdAsync(Code()));
            }
        }

        [Fact]
        public async Task M7_WorkOrdersOfDevice()
        {
            var scene = NewScene();
            var now = DbTime("NOW()");
            // Of the two orders only the status-2 one should come back for the status "2" filter.
            // Its device code is found through the spot the order points at.
            var open = Order(scene, "2", now);
            Seed(open, Order(scene, "4", now));
            using (var context = _db.NewContext())
            {
                var row = Assert.Single(await new TmtnDevOpsRecordRepository(context).GetDevOpsList(new TmtnDevOpsDetailSearchModel { C_DevStoreCode = scene.Dev.C_ID, C_Status = "2" }));
                Assert.Equal((open.C_ID, scene.Dev.C_ID, open.C_SpotCode), (row.C_ID, row.C_DevStoreCode, row.C_SpotCode));
            }
        }

        [Fact]
        public async Task M8_WorkOrdersWithDeviceSpotUser()
        {
            var scene = NewScene();
            var order = Order(scene, "3", DbTime("NOW()"));
            Seed(order);
            using (var context = _db.NewContext())
            {
                // A status-3 order searched by store, device and status, with a page size of 5.
                var search = new TmtnDevOpsOrderSearchModel { C_StoreCode = scene.Store, C_DevStoreCode = scene.Dev.C_ID, C_Status = "3", IsPagination = true, PageIndex = 1, PageSize = 5 };
                var row = Assert.Single(await new TmtnDevOpsRepository(context).GetDevOpsWithImageAsync(search));
                Assert.Equal(1, search.TotalCount);
                // SpotName is the spot's name and DevUrl is the device's C_Url.
                Assert.Equal((order.C_ID, scene.Dev.C_Name, scene.Spot.C_Name, scene.User.C_Name, "dev.png"), (row.C_ID, row.DevStoreName, row.SpotName, row.UserName, row.DevUrl));
            }
        }

        /// <summary>Rows today (status 4 and 3), 29 days ago (status 3) and one month ago (status 4).</summary>
        private static void AssertSeries(IEnumerable<TispRecord30DaysStatistics> days, IEnumerable<Record12MonthStatistics> months, DateTime today)
        {
            // Expects 30 daily entries, oldest first, keyed as yyyyMMdd. The first entry is 29
            // days ago and counts that day's status-3 row as Abnormal.
            var dayList = days.ToList();
            Assert.Equal((30, today.AddDays(-29).ToString("yyyyMMdd"), 1m), (dayList.Count, dayList[0].SpecificDay, dayList[0].Abnormal));
            var first = dayList.Single(d => d.SpecificDay == today.ToString("yyyyMMdd"));
            // Today's status-4 row counts as Normal and the status-3 row as Abnormal, for a Total
            // of 2.
            Assert.Equal((1m, 1m, 2L), (first.Normal, first.Abnormal, first.Total));
            var monthList = months.ToList();
            // Twelve entries with twelve distinct month keys, so no month appears twice across a
            // year boundary.
            Assert.Equal((12, 12), (monthList.Count, monthList.Select(m => m.SpecificMonth).Distinct().Count()));
            // The last entry is the current month, keyed "MM". That month holds one status-4 row
            // and at least one status-3 row, yet its RecordCount is 1. The month before gets 1
            // from the status-4 row a month back. These figures add up only if RecordCount counts
            // status-4 rows, whichever month the row from 29 days ago falls in. The entry eleven
            // months back has no rows.
            Assert.Equal((today.ToString("MM"), 1m, 1m, 0m), (monthList[11].SpecificMonth, monthList[11].RecordCount, monthList[10].RecordCount, monthList[0].RecordCount));
        }

        [Fact]
        public async Task M9_WorkOrderTrends()
        {
            var scene = NewScene();
            // CURDATE is midnight, so adding one or two hours keeps a row on the same calendar
            // day. The month-back date also comes from the database, so its month arithmetic
            // matches the queries.
            var (today, monthAgo) = (DbTime("CURDATE()"), DbTime("DATE_SUB(CURDATE(), INTERVAL 1 MONTH)"));
            // Today status 4 and 3, 29 days back status 3, one month back status 4: the layout
            // that AssertSeries checks.
            Seed(Order(scene, "4", today.AddHours(1)), Order(scene, "3", today.AddHours(2)), Order(scene, "3", today.AddDays(-29)), Order(scene, "4", monthAgo.AddHours(1)));
            using (var context = _db.NewContext())
            {
                var repository = new TmtnDevOpsRepository(context);
                AssertSeries(await repository.GetRecords30DaysStatisticsAsync(scene.Store), await repository.GetRecord12MonthStatisticsAsync(scene.Store), today);
            }
        }

        [Fact]
        public async Task M10_RepairOrderTrends()
        {
            var scene = NewScene();
            var (today, monthAgo) = (DbTime("CURDATE()"), DbTime("DATE_SUB(CURDATE(), INTERVAL 1 MONTH)"));
            // The same layout as repair orders, checked by the same AssertSeries, so both
            // repositories must produce identical series for it.
            Seed(Repair(scene, "4", today.AddHours(1)), Repair(scene, "3", today.AddHours(2)), Repair(scene, "3", today.AddDays(-29)), Repair(scene, "4", monthAgo.AddHours(1)));
            using (var context = _db.NewContext())
            {
                var repository = new TmtnRepairOrderRepository(context);
                AssertSeries(await repository.GetRecords30DaysStatisticsAsync(scene.Store), await repository.GetRecord12MonthStatisticsAsync(scene.Store), today);
            }
        }

        [Fact]
        public async Task M11_DeviceHistoryFullScreen()
        {
            var scene = NewScene();
            var now = DbTime("NOW()");
            // One work order with status "2" and one repair order with status "3", both at the
            // database's now.
            var order = Order(scene, "2", now);
            var repair = Repair(scene, "3", now);
            // the later inspection has the smaller creator id: the history is ordered by time, not by user
            var records = new[] { (now.AddHours(-1), Guid.Parse("ffffffff-0000-0000-0000-000000000000")), (now, Guid.Parse("00000000-0000-0000-0000-000000000001")) }
                .Select(r => new TISP_Record { C_ID = Guid.NewGuid(), C_SpotCode = scene.Spot.C_Code, C_Status = "1", D_CreateOn = r.Item1, C_CreateBy = r.Item2 }).ToArray();
            // Only the inspection records point at the spot directly; the work order reaches the
            // device through the spot link and the repair order through its device code.
            Seed(order, repair, records[0], records[1]);
            using (var context = _db.NewContext())
            {
                var repository = new TmtnDevOpsRepository(context);
                var search = new DevOpsItemSearchModel { C_DevStoreCode = scene.Dev.C_ID };
                var ops = Assert.Single(await repository.GetDevOpsFullScreenByDevIdAsync(search));
                // A work-order entry has Type 2 and its status as the number 2. StoreName holds
                // the device's name and UserName the creator's name.
                Assert.Equal((2, order.C_ID, 2L, scene.Dev.C_Name, scene.User.C_Name), (ops.Type, ops.Id, ops.Status, ops.StoreName, ops.UserName));
                var rep = Assert.Single(await repository.GetDevRepairFullScreenByDevIdAsync(search));
                // A repair entry has Type 3 and its status as the number 3.
                Assert.Equal((3, repair.C_ID, 3L), (rep.Type, rep.Id, rep.Status));
                var isp = (await repository.GetISPRecordAsync(search)).ToList();
                // Inspection records have Type 1 and come newest first; records[1] is an hour
                // younger than records[0].
                Assert.Equal(new[] { records[1].C_ID.ToString(), records[0].C_ID.ToString() }, isp.Select(r => r.Id));
                Assert.Equal(1, isp[0].Type);
            }
        }

        #endregion

        #region repair orders

        [Fact]
        public async Task M12_RepairStatusPie()
        {
            var scene = NewScene();
            // Statuses 3, 7 and 7, plus a status-3 order seven months old.
            var now = DbTime("NOW()");
            Seed(Repair(scene, "3", now), Repair(scene, "7", now), Repair(scene, "7", now), Repair(scene, "3", now.AddMonths(-7)));
            using (var context = _db.NewContext())
            {
                var pie = await new TmtnRepairOrderRepository(context).GetRepairStatisticsAsync(scene.Store);
                // RepairOn 1 and RepairCompleted 2 match statuses 3 and 7. The old status-3 order
                // is left out, and no row feeds Approval.
                Assert.Equal((1m, 2m, 0m), (pie.RepairOn, pie.RepairCompleted, pie.Approval));
            }
        }

        [Fact]
        public async Task M13_RepairOrderList()
        {
            var scene = NewScene();
            var now = DbTime("NOW()");
            var open = Repair(scene, "2", now);
            Seed(open, Repair(scene, "1", now));
            using (var context = _db.NewContext())
            {
                // C_DevStoreCode is given the spot's QR code, and the repair of the spot's device
                // is still expected to match. "!1" drops the status-1 repair and keeps the
                // status-2 one.
                var search = new TmtnRepairOrderRecordSearchModel { C_StoreCode = scene.Store, C_DevStoreCode = scene.Spot.C_QRCode, C_Status = "!1", IsPagination = true, PageIndex = 1, PageSize = 10 };
                var row = Assert.Single(await new TmtnRepairOrderRepository(context).GetRecordsConditionAsync(search, null));
                Assert.Equal(1, search.TotalCount);
                // DevTempImage comes from the template named by the device's C_DevTempCode.
                // Creator and last updater resolve to the same user name.
                Assert.Equal((open.C_ID, scene.Dev.C_Name, "tpl.png", scene.User.C_Name, scene.User.C_Name), (row.C_ID, row.DevName, row.DevTempImage, row.CreateByName, row.LastUpdatedByName));
            }
        }

        #endregion

        #region pushes

        /// <summary>
        /// A user with the given status and e-mail; status "1" is active, and the tests use "0" for
        /// an inactive user.
        /// </summary>
        private static TSYS_User User(string status, string email) =>
            new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "p" + Code(), C_Status = status, C_Email = email };

        /// <summary>
        /// One subscription row: device, recipient as the string of the user id, message type and
        /// push type.
        /// </summary>
        private static TMTN_PushMsgTo PushTo(string dev, TSYS_User user, string msgType, string pushType) =>
            new TMTN_PushMsgTo { C_ID = Code(), C_DevStoreCode = dev, C_PushPersonCode = user.C_UserID.ToString(), C_MsgTypeCode = msgType, C_PushTypeCode = pushType };

        [Fact]
        public async Task M14_PushSubscriptions()
        {
            var dev = Code();
            // Two active users and one user with status "0"; none has an e-mail.
            var (u1, u2, off) = (User("1", null), User("1", null), User("0", null));
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "keeper", C_Status = "1" };
            // u1 has type A by PUSH_TYPE_001 and type B by PUSH_TYPE_002, while u2 and off each
            // have A by PUSH_TYPE_001. Only u1 and u2 get the role.
            Seed(u1, u2, off, role, PushTo(dev, u1, "A", "PUSH_TYPE_001"), PushTo(dev, u1, "B", "PUSH_TYPE_002"), PushTo(dev, u2, "A", "PUSH_TYPE_001"), PushTo(dev, off, "A", "PUSH_TYPE_001"),
                new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = u1.C_UserID, C_RoleCode = role.C_Code }, new TSYS_UserRole { C_ID = Guid.NewGuid(), C_UserCode = u2.C_UserID, C_RoleCode = role.C_Code });
            using (var context = _db.NewContext())
            {
                var repository = new TmtnPushMsgToRepository(context);
                // Both sides are sorted by GUID because the order the repository returns is not
                // asserted.
                var ids = new[] { u1.C_UserID, u2.C_UserID }.OrderBy(g => g).ToList();
                // off is subscribed to A but left out, so the status-0 user is not returned.
                Assert.Equal(ids, (await repository.GetPushMsgUserByAsync(dev, "A")).Select(u => u.C_UserID).OrderBy(g => g));
                var people = (await repository.GetPushMsgToUsersByAsync(dev)).OrderBy(p => p.PushPersonCode).ToList();
                // u1 appears once despite two subscription rows, and off (inactive, no role) is
                // absent.
                Assert.Equal(ids, people.Select(p => p.PushPersonCode));
                // Each returned person carries the role name found through the user-role link.
                Assert.All(people, p => Assert.Equal("keeper", p.RoleName));
                var mine = await repository.GetPushMsgTosByAsync(dev, u1.C_UserID.ToString());
                // u1's two rows give the message types A and B and the push types PUSH_TYPE_001
                // and PUSH_TYPE_002.
                Assert.Equal(new[] { "A", "B" }, mine.MsgTypeList.OrderBy(m => m));
                Assert.Equal(new[] { "PUSH_TYPE_001", "PUSH_TYPE_002" }, mine.PushTypeList.OrderBy(m => m));
                // off has a single subscription, so one row is removed.
                Assert.Equal(1, await repository.DeleteByDevPersonIdAsync(dev, off.C_UserID.ToString()));
                // The two ids are passed as one string joined by "','". u1's two rows and u2's one
                // make 3, which leaves no row for the device.
                Assert.Equal(3, await repository.DeleteByDevPersonIdMultipleAsync(dev, u1.C_UserID + "','" + u2.C_UserID));
                Assert.Empty(context.TMTN_PushMsgTo.Where(p => p.C_DevStoreCode == dev));
            }
        }

        [Fact]
        public async Task M15_AlarmPushByEmail()
        {
            var dev = Code();
            // An active user with an address, an active user without one, and a status-0 user with
            // an address.
            var (mail, noMail, off) = (User("1", "keeper@example.com"), User("1", null), User("0", "off@example.com"));
            var type = new TBDM_CodeDetail { C_Code = "MSG_" + Code(), C_Name = "报警", C_Status = "1" };
            // The addressed user has the alarm type by PUSH_TYPE_001 and PUSH_TYPE_002 and another
            // random type by PUSH_TYPE_001. noMail and off each have the alarm type by
            // PUSH_TYPE_001.
            Seed(mail, noMail, off, type, PushTo(dev, mail, type.C_Code, "PUSH_TYPE_001"), PushTo(dev, mail, "MSG_" + Code(), "PUSH_TYPE_001"),
                PushTo(dev, mail, type.C_Code, "PUSH_TYPE_002"), PushTo(dev, noMail, type.C_Code, "PUSH_TYPE_001"), PushTo(dev, off, type.C_Code, "PUSH_TYPE_001"));
            // The device number, name, content and address here reappear in the mail body asserted
            // below.
            var message = new TpushMsgModel { C_DevStoreCode = dev, Subject = "门禁报警", Msg = "大门打开", DevName = "door", DevNumber = "D-7", DevAddress = "hall" };
            // The current values are kept so that finally can put them back; setting a variable to
            // null removes it.
            var saved = new[] { "INSPECTION_SMTP_HOST", "INSPECTION_SMTP_PORT" }.Select(Environment.GetEnvironmentVariable).ToArray();
            // The netDumbster server listens on a random free port and is stopped when the using
            // block ends; the received mails stay readable inside the block.
            using (var server = Configuration.Configure().WithRandomPort().Build())
            {
                try
                {
                    Environment.SetEnvironmentVariable("INSPECTION_SMTP_HOST", "localhost");
                    Environment.SetEnvironmentVariable("INSPECTION_SMTP_PORT", server.Configuration.Port.ToString());
                    using (var context = _db.NewContext())
                    {
                        IPushMsgRepository push = new TmtnPushMsgToRepository(context);
                        // The same message goes out through TmtnPushMsgToRepository seen as
                        // IPushMsgRepository and through PushMsgRepository, which is built without
                        // a context; both must report success.
                        Assert.True(await push.PushAlarmMsgAsync(message));
                        Assert.True(await new PushMsgRepository().PushAlarmMsgAsync(message));
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("INSPECTION_SMTP_HOST", saved[0]);
                    Environment.SetEnvironmentVariable("INSPECTION_SMTP_PORT", saved[1]);
                }
                // one mail per e-mail subscription of an active user with an address
                Assert.Equal(2, server.ReceivedEmailCount);
                // Of the three users only the active one with an address receives mail, one
                // recipient per mail, with the message's subject. Each body starts with device
                // number, name, content and address in that order.
                Assert.All(server.ReceivedEmail, m =>
                {
                    Assert.Equal("keeper@example.com", Assert.Single(m.ToAddresses).Address);
                    Assert.Equal("门禁报警", m.Subject);
                    Assert.StartsWith("<p><td>设备编号:</td>D-7</p><p><td>设备名称:</td>door</p><p><td>消息内容:</td>大门打开</p><p><td>设备地址:</td>hall</p>", m.MessageParts[0].BodyData);
                });
            }
        }

        private TMTN_PushMsgResult Result(string dev, string content, DateTime createOn) =>
            new TMTN_PushMsgResult { C_ID = Code(), C_DevStoreCode = dev, C_Content = content, C_Status = "1", D_CreateOn = createOn };

        [Fact]
        public async Task M16_PushResultInboxAndRead()
        {
            var scene = NewScene();
            // The code detail's name is what the query returns as C_MsgTypeName.
            var type = new TBDM_CodeDetail { C_Code = "MSG_" + Code(), C_Name = "门禁", C_Status = "1" };
            // Generation type 2 and status 1 are the values the search's I_GenerationType and
            // MsgStatus ask for.
            var message = new TSYS_Message { C_ID = Code(), C_DevStoreCode = scene.Dev.C_ID, I_GenerationType = 2, I_MsgStatus = 1 };
            // Created at the database's now, so a range from today to today covers it.
            var result = Result(scene.Dev.C_ID, "{}", DbTime("NOW()"));
            (result.C_MessageCode, result.C_PushMsgToCode, result.C_MsgTypeCode) = (message.C_ID, scene.User.C_UserID.ToString(), type.C_Code);
            // One shadow record points at the result, and the row is expected to report IsVideo 1.
            Seed(type, message, result, new TMTN_AlarmShadowRecord { C_ID = Code(), C_PushMsgResultCode = result.C_ID });
            using (var context = _db.NewContext())
            {
                var repository = new TmtnPushMsgResultRepository(context);
                var today = DbTime("CURDATE()");
                // Every filter is set at once against the one row, so if any filter or join
                // excluded it the Single would fail.
                var search = new TmtnPushMsgResultSearchModel
                {
                    C_PushMsgToCode = result.C_PushMsgToCode, C_Status = "1", C_StoreCode = scene.Store, C_DevStoreCode = scene.Dev.C_ID, C_ID = result.C_ID, I_GenerationType = 2,
                    MsgStatus = new List<int> { 1 }, MsgTypeList = new List<string> { type.C_Code }, D_Start = today, D_End = today
                };
                var row = Assert.Single(await repository.GetConditionAsync(search));
                Assert.Equal((result.C_ID, "门禁", 1L, scene.Store, 2), (row.C_ID, row.C_MsgTypeName, row.IsVideo, row.C_StoreCode, row.I_GenerationType));
                // The update succeeds for the message and its recipient and reports false for a
                // random recipient. The stored status is then "2" when read back through the same
                // context.
                Assert.True(await repository.UpdateStatus(message.C_ID, "2", result.C_PushMsgToCode));
                Assert.False(await repository.UpdateStatus(message.C_ID, "2", Code()));
                Assert.Equal("2", context.TMTN_PushMsgResult.Single(r => r.C_ID == result.C_ID).C_Status);
            }
        }

        [Fact]
        public async Task M17_DeviceRunTimeFromOnOffPushes()
        {
            var dev = Code();
            var now = DbTime("NOW()");
            // The four pushes alternate on and off. The two on-periods last 2 h 30 min and 45 min,
            // 3 h 15 min in all, expected as "0.3.15", and the last one as "0.0.45". The 1 h 30
            // min between the first off and the second on is expected as "0.1.30". The strings
            // therefore read as day.hour.minute.
            var events = new[] { ("开启", "2026-01-01 08:00:00"), ("关闭", "2026-01-01 10:30:00"), ("开启", "2026-01-01 12:00:00"), ("关闭", "2026-01-01 12:45:00") };
            // each push stored once per recipient (two): an "off" counts its on-period once
            Seed(events.SelectMany(e => new[] { e, e }).Select((e, i) => (object)Result(dev, JsonConvert.SerializeObject(new
            {
                C_DevStoreCode = dev, C_MsgTypeCode = "MSG_TYPE_011", Subject = "设备开启关闭报警", Msg = e.Item1, CreateOn = e.Item2
            }), now.AddMinutes(i))).Append(Result(dev, "{\"Msg\":\"开启\"}", now)).ToArray());
            using (var context = _db.NewContext())
            {
                // The extra row, with only a Msg field and no type or time, changes nothing: the
                // expected values follow from the four events alone, and the first on and last off
                // times are returned as given.
                var count = await new TmtnPushMsgResultRepository(context).GetPushMsgResultContentAsync(new TmtnPushMsgResultSearchModel { C_DevStoreCode = dev });
                Assert.Equal(("2026-01-01 08:00:00", "2026-01-01 12:45:00", "0.0.45", "0.3.15", "0.1.30", "0.1.30"),
                    (count.FiratOnDate, count.LastOffDate, count.nowTime, count.TotalTime, count.nowSpotTime, count.TotalSpotTime));
            }
        }

        #endregion

        #region alarm orders

        /// <summary>
        /// Creator and examiner are the same user, and each order gets its own random push result
        /// code, which M19 uses to tell the orders apart.
        /// </summary>
        private TMTN_AlarmOrder Alarm(string status, string message, DateTime createOn, Guid creator) =>
            new TMTN_AlarmOrder { C_ID = Code(), C_Name = "alarm" + Code(), C_Status = status, C_MessageCode = message, C_PushMsgResultCode = Code(), D_CreateOn = createOn, C_CreateBy = creator, C_ExamineBy = creator };

        [Fact]
        public async Task M18_AlarmOrders()
        {
            var scene = NewScene();
            var message = new TSYS_Message { C_ID = Code(), C_DevStoreCode = scene.Dev.C_ID, C_Content = "door" };
            var now = DbTime("NOW()");
            // Statuses 1 now, 2 one month back, 0 now and 3 eight months back, all on one message
            // of the scene's device.
            var orders = new[] { ("1", 0), ("2", -1), ("0", 0), ("3", -8) }.Select(o => Alarm(o.Item1, message.C_ID, now.AddMonths(o.Item2), scene.User.C_UserID)).ToArray();
            Seed(orders.Cast<object>().Append(message).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new TmtnAlarmOrderRepository(context);
                var search = new AlarmOrderSearchModel { C_StoreCode = scene.Store, C_Status = "1,2", IsPagination = true, PageIndex = 1, PageSize = 10 };
                var rows = (await repository.GetAlarmOrderList(search)).ToList();
                // The comma list "1,2" keeps orders[0] and orders[1], newest first, and TotalCount
                // is 2.
                Assert.Equal(new[] { orders[0].C_ID, orders[1].C_ID }, rows.Select(r => r.C_ID));
                // The device name comes through the message's device, the examiner name through
                // the user, and the content from the message.
                Assert.Equal((2, scene.Dev.C_Name, scene.User.C_Name, "door"), (search.TotalCount, rows[0].C_DevName, rows[0].C_ExamineName, rows[0].C_Content));
                // Filtered by device with no other filter, three of the four orders come back.
                Assert.Equal(3, (await repository.GetAlarmOrderList(new AlarmOrderSearchModel { C_DevCode = scene.Dev.C_ID })).Count());
                Assert.Empty(await repository.GetAlarmOrderList(new AlarmOrderSearchModel { C_StoreCode = Code() }));
                // By store: Approval 1 and Confirm 1 match the status-1 and status-2 orders, and
                // RepairOn is 0.
                var pie = await repository.GetAlarmOrderStatisticsAsync(scene.Store);
                Assert.Equal((1m, 1m, 0m), (pie.Approval, pie.Confirm, pie.RepairOn));
                // The second argument changes RepairOn: 1 with 0 and 0 with 6. The only order
                // older than six months is the status-3 order from eight months back.
                var all = await repository.GetAlarmOrderStatisticsAsync(scene.Dev.C_ID, 0);
                Assert.Equal((1m, 1m, 1m), (all.Approval, all.Confirm, all.RepairOn));
                Assert.Equal(0m, (await repository.GetAlarmOrderStatisticsAsync(scene.Dev.C_ID, 6)).RepairOn);
            }
        }

        [Fact]
        public async Task M19_AlarmHandlingRecordsByPrecedence()
        {
            var user = User("1", null);
            var now = DbTime("NOW()");
            // Two open alarms whose message and push result codes are distinct random values.
            var (first, second) = (Alarm("1", Code(), now, user.C_UserID), Alarm("1", Code(), now, user.C_UserID));
            // The first alarm gets records 2 and 1 minutes before now; the second gets one record
            // at now.
            var records = new[] { (first, 2), (first, 1), (second, 0) }
                .Select(r => new TMTN_AlarmHandleRecord { C_ID = Code(), C_AlarmOrderCode = r.Item1.C_ID, C_CreateBy = user.C_UserID, D_CreateOn = now.AddMinutes(-r.Item2) }).ToArray();
            Seed(records.Cast<object>().Concat(new object[] { user, first, second }).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new TmtnAlarmOrderRecordRepository(context);
                async Task<IEnumerable<string>> Ids(string id, string result, string message) =>
                    (await repository.GetAlarmOrderRecordList(new AlarmOrderSearchModel { C_ID = id, C_PushMsgResultCode = result, C_MessageCode = message })).Select(r => r.C_ID);
                var ofFirst = new[] { records[0].C_ID, records[1].C_ID };
                // With only the id, the second alarm's single record comes back.
                Assert.Equal(new[] { records[2].C_ID }, await Ids(second.C_ID, null, null));
                // The first alarm's push result code wins over the second alarm's id.
                Assert.Equal(ofFirst, await Ids(second.C_ID, first.C_PushMsgResultCode, null));
                // The first alarm's message code wins over the second alarm's push result code.
                // Within an alarm the records come oldest first.
                Assert.Equal(ofFirst, await Ids(second.C_ID, second.C_PushMsgResultCode, first.C_MessageCode));
                var row = (await repository.GetAlarmOrderRecordList(new AlarmOrderSearchModel { C_ID = first.C_ID })).First();
                // Each record carries its alarm order's name and its creator's name.
                Assert.Equal((first.C_Name, user.C_Name), (row.C_AlarmOrderName, row.C_CreateName));
            }
        }

        [Fact]
        public async Task M20_AlarmShadowRecords()
        {
            var (dev, result) = (Code(), Code());
            var camera = new TVMC_Camera { C_ID = Code(), C_Name = "gate cam" };
            var service = new TBDM_CodeDetail { C_Code = "CAM_" + Code(), C_Name = "录像", C_Value = "rec", C_Status = "1" };
            // The type-1 shadow has a camera and a camera service code; the type-2 shadow seeded
            // with it shares the result and device but has no camera.
            var shadow = new TMTN_AlarmShadowRecord { C_ID = Code(), C_PushMsgResultCode = result, C_DevStoreCode = dev, C_Type = "1", C_CameraCode = camera.C_ID, C_CameraServiceType = service.C_Code };
            Seed(camera, service, shadow, new TMTN_AlarmShadowRecord { C_ID = Code(), C_PushMsgResultCode = result, C_DevStoreCode = dev, C_Type = "2" });
            using (var context = _db.NewContext())
            {
                var repository = new mtnAlarmShadowRecordRepository(context);
                var search = new AlarmShadowRecordSearch { C_PushMsgResultCode = result, C_DevCode = dev, C_Type = "1", C_CameraServiceType = service.C_Code, IsPagination = true, PageIndex = 1, PageSize = 5 };
                // Filtering on type 1 and the service code leaves one row, with the camera name
                // and the code detail's name and value joined in.
                var row = Assert.Single(await repository.GetList(search));
                Assert.Equal((shadow.C_ID, 1, "gate cam", "录像", "rec"), (row.C_ID, search.TotalCount, row.C_CameraName, row.C_CameraServiceTypeName, row.C_Value));
                // An unknown id yields an empty list, not null.
                Assert.Empty(await repository.GetList(new AlarmShadowRecordSearch { C_ID = Code() }));
            }
        }

        #endregion

        #region CRUD

        [Fact]
        public async Task M21_CrudThroughEachRepository()
        {
            // A Guid key for entities whose C_ID is a Guid and a 12-character string for the rest.
            // Each entity type lives under its own repository, so the same two values serve every
            // call.
            var (g, s) = (Guid.NewGuid(), Code());
            await _db.CrudAsync(c => new TmtnDevOperateRecordRepository(c), new TMTN_DevOperateRecord { C_ID = g }, g);
            await _db.CrudAsync(c => new TmtnDevOpsContentRepository(c), new TMTN_DevOpsContent { C_ID = g, C_Name = "c" }, g);
            await _db.CrudAsync(c => new TmtnRepairOrderItemRepository(c), new TMTN_RepairOrderItem { C_ID = g }, g);
            await _db.CrudAsync(c => new TasksQzRepository(c), new TasksQz { C_ID = g }, g);
            await _db.CrudAsync(c => new TmtnRepairOrderItemAppRepository(c), new TMTN_RepairOrderItemApp { C_ID = s }, s);
            await _db.CrudAsync(c => new TmtnAlarmOrderRecordAppRepository(c), new TMTN_AlarmHandleRecordApp { C_ID = s }, s);
            await _db.CrudAsync(c => new DevOpsPlanRepository(c), new TmtnDevOpsPlan { C_ID = s }, s);
            await _db.CrudAsync(c => new DevOpsPlanDeviceRepository(c), new TmtnDevOpsPlanDevice { C_ID = s }, s);
            await _db.CrudAsync(c => new DevOpsPlanDeviceContentRepository(c), new TmtnDevOpsPlanContent { C_ID = s }, s);
            await _db.CrudAsync(c => new DevOpsPlanPersonRepository(c), new TmtnDevOpsPlanPerson { C_ID = s }, s);
        }

        #endregion
    }
}
