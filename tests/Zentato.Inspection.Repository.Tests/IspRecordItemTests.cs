/*
 * Tests of the inspection record-item repository covering alarm lists, recovery history, QR-code
 * lookups, grouping and report builders. Each test seeds and queries on one context. Add saves
 * every entity at once, so helpers can pass keys to later rows. Store and QR codes come from Code
 * and are unique per test, so store filters see only the current test's rows. T0 anchors all
 * timestamps, and tests offset it by hours or days to set order and date ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// Shares the "Db" collection, so these tests run one at a time with the device tests and
    /// receive the same kind of fixture.
    /// </summary>
    [Collection("Db")]
    public class IspRecordItemTests
    {
        private readonly DbFixture _db;
        /// <summary>
        /// Midnight three days before today. Offsets of hours stay on that date, and R10 depends on
        /// 09:00 falling before noon.
        /// </summary>
        private static readonly DateTime T0 = DateTime.Today.AddDays(-3);

        public IspRecordItemTests(DbFixture db) => _db = db;

        #region seeding
        /// <summary>
        /// "C" followed by the first 12 hex digits of a new GUID, 13 characters in all. Used for
        /// store, QR and record codes.
        /// </summary>
        private static string Code() => "C" + Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Saves immediately and returns the entity, so its key is in the database before the next
        /// helper references it.
        /// </summary>
        private static T Add<T>(InspectionDbContext c, T entity) where T : class
        {
            c.Add(entity);
            c.SaveChanges();
            return entity;
        }

        /// <summary>
        /// The mobile number is "138" plus the name length. A two-character name gives "1382", as
        /// R3 expects.
        /// </summary>
        private static TSYS_User User(InspectionDbContext c, string name) =>
            Add(c, new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = name, C_Mobile = "138" + name.Length });

        /// <summary>
        /// Fixed name, number and position feed the report strings: "spot", "N1" and "pos". The QR
        /// code is random, so QR lookups hit only this spot.
        /// </summary>
        private static TISP_Spot Spot(InspectionDbContext c, string store, string area = null) =>
            Add(c, new TISP_Spot { C_Code = Guid.NewGuid(), C_StoreCode = store, C_Status = "1", C_Name = "spot", C_Number = "N1", C_Position = "pos", C_QRCode = Code(), C_AreaCode = area });

        /// <summary>
        /// The remark is "-" plus the name and the alarm level is "2". R8's expected text uses both
        /// name and remark. Without a store argument, store filters must reach the content through
        /// the spot.
        /// </summary>
        private static TISP_Content Content(InspectionDbContext c, string name, string store = null) =>
            Add(c, new TISP_Content { C_ID = Guid.NewGuid(), C_Name = name, C_Remark = "-" + name, C_AlarmLevel = "2", C_Status = "1", C_StoreCode = store });

        private static TISP_Record Record(InspectionDbContext c, TISP_Spot spot, TSYS_User user, DateTime on) =>
            Add(c, new TISP_Record { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_CreateBy = user.C_UserID, D_CreateOn = on });

        /// <summary>
        /// The record key is stored as GUID text in C_RecordCode. Each requested image adds a
        /// status-"1" TISP_RecordImage with URL "img0", "img1" and so on.
        /// </summary>
        private static TISP_RecordItem Item(InspectionDbContext c, TISP_Record record, TISP_Content content, string status, TSYS_User user, DateTime on, int images = 0, Guid? updatedBy = null)
        {
            var item = Add(c, new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = record.C_ID.ToString(), C_ContentCode = content.C_ID, C_Status = status, C_InspectionContent = "ic", C_CreateBy = user.C_UserID, D_CreateOn = on, C_LastUpdatedBy = updatedBy });
            for (int i = 0; i < images; i++)
                Add(c, new TISP_RecordImage { C_ID = Guid.NewGuid(), C_RecordItemCode = item.C_ID, C_ImageURL = "img" + i, C_Status = "1" });
            return item;
        }

        /// <summary>
        /// Creates a content group of the given report type with one content, linked by a group
        /// item. The content's name is the group name plus a suffix. Reports reach items through
        /// this group, its type, patrol item and device store code.
        /// </summary>
        private static TISP_Content GroupContent(InspectionDbContext c, string store, int type, string groupName, string patrolItem = null, string devStore = null)
        {
            var group = Add(c, new TISP_ContentGroup { G_ID = Guid.NewGuid(), C_Name = groupName, C_Remark = "gr", C_PatrolItem = patrolItem, C_Status = "1", I_Type = type, C_StoreCode = store, C_DevStoreCode = devStore, I_Sort = 1 });
            var content = Content(c, groupName + "项", store);
            Add(c, new TISP_ContentGroupItem { G_ID = Guid.NewGuid(), G_ContentGroupCode = group.G_ID, G_ContentCode = content.C_ID });
            return content;
        }
        #endregion

        /// <summary>
        /// Three open (status "0") items and one status-"1" item sit on one record.
        /// </summary>
        [Fact]
        public async Task R1_OpenAlarmsPagedWithCount()
        {
            using var c = _db.NewContext();
            var store = Code();
            var area = Add(c, new TPNT_Area { C_ID = Guid.NewGuid(), C_Code = Code(), C_Name = "东区" });
            var user = User(c, "张三");
            var record = Record(c, Spot(c, store, area.C_Code), user, T0);
            var content = Content(c, "灭火器");
            var i1 = Item(c, record, content, "0", user, T0.AddHours(1), images: 2);
            var i2 = Item(c, record, content, "0", user, T0.AddHours(2));
            var i3 = Item(c, record, content, "0", user, T0.AddHours(3));
            Item(c, record, content, "1", user, T0.AddHours(4));
            var repository = new TispRecordItemRepository(c);

            // Page 1 with size 2 returns i3 then i2, newest first. Totals counts all three open
            // items, and the status-"1" item is excluded.
            var page1 = await repository.GetAlarmRecordListAsync(new TispRecordAlarmSearchModel { C_StoreCode = store, IsPagination = true, PageIndex = 1, PageSize = 2 });
            Assert.Equal(3, page1.Totals);
            Assert.Equal(new[] { i3.C_ID, i2.C_ID }, page1.Rows.Select(r => r.C_ID));
            // Area name comes through the spot's area code, reporter from the item creator, and
            // name and alarm level from the content.
            Assert.Equal(("东区", "张三", "灭火器", "2"), (page1.Rows[0].SpotAreaName, page1.Rows[0].ReportUserName, page1.Rows[0].C_Name, page1.Rows[0].C_AlarmLevel));
            // An item without images gets an empty list, not null.
            Assert.Empty(page1.Rows[0].RecordImageList);
            // GetAlarmRecordsAsync pages the same way as GetAlarmRecordListAsync: page 2 holds
            // only i1, with both its images.
            var page2 = await repository.GetAlarmRecordsAsync(new TispRecordAlarmSearchModel { C_StoreCode = store, IsPagination = true, PageIndex = 2, PageSize = 2 });
            Assert.Equal(3, page2.Totals);
            Assert.Equal(i1.C_ID, Assert.Single(page2.Rows).C_ID);
            Assert.Equal(new[] { "img0", "img1" }, page2.Rows[0].RecordImageList.Select(i => i.C_ImageURL).OrderBy(u => u));
            Assert.Equal(3, await repository.GetAlarmRecordsCountAsync(new TispRecordAlarmSearchModel { C_StoreCode = store }));
        }

        [Fact]
        public async Task R1_AlarmListFiltersByStoreUserAndDates()
        {
            using var c = _db.NewContext();
            var store = Code();
            var spot = Spot(c, store);
            var (userA, userB) = (User(c, "A"), User(c, "B"));
            var content = Content(c, "门");
            var itemA = Item(c, Record(c, spot, userA, T0.AddDays(-2)), content, "0", userA, T0.AddDays(-2));
            var itemB = Item(c, Record(c, spot, userB, T0), content, "0", userB, T0);
            var repository = new TispRecordItemRepository(c);

            // CreateUserId matches the item creator, so only userA's item is returned and counted.
            var byUser = new TispRecordAlarmSearchModel { C_StoreCode = store, CreateUserId = userA.C_UserID.ToString() };
            Assert.Equal(itemA.C_ID, Assert.Single((await repository.GetAlarmRecordListAsync(byUser)).Rows).C_ID);
            Assert.Equal(1, await repository.GetAlarmRecordsCountAsync(byUser));
            // A one-hour window either side of T0 keeps itemB and drops itemA, which is two days
            // earlier.
            var byDate = new TispRecordAlarmSearchModel { C_StoreCode = store, Start = T0.AddHours(-1), End = T0.AddHours(1) };
            Assert.Equal(itemB.C_ID, Assert.Single((await repository.GetAlarmRecordsAsync(byDate)).Rows).C_ID);
            Assert.Equal(1, await repository.GetAlarmRecordsCountAsync(byDate));
            var otherStore = new TispRecordAlarmSearchModel { C_StoreCode = Code() };
            // An unknown store makes the list method return null while the count returns 0.
            Assert.Null(await repository.GetAlarmRecordListAsync(otherStore));
            Assert.Equal(0, await repository.GetAlarmRecordsCountAsync(otherStore));
        }

        /// <summary>
        /// Items with statuses "2", "3" and "4" count as recovery history. The status-"0" item is
        /// not part.
        /// </summary>
        [Fact]
        public async Task R2_RecoveryHistoryPagedWithCount()
        {
            using var c = _db.NewContext();
            var store = Code();
            var (reporter, recorder, updater) = (User(c, "报告人"), User(c, "记录人"), User(c, "处理人"));
            var record = Record(c, Spot(c, store), recorder, T0);
            var content = Content(c, "烟感");
            var a = Item(c, record, content, "2", reporter, T0.AddHours(1), images: 2, updatedBy: updater.C_UserID);
            Item(c, record, content, "3", reporter, T0.AddHours(2));
            var d = Item(c, record, content, "4", reporter, T0.AddHours(3), updatedBy: updater.C_UserID);
            Item(c, record, content, "0", reporter, T0.AddHours(4));
            var repository = new TispRecordItemRepository(c);

            var all = new TispRecordAlarmSearchModel { C_StoreCode = store, IsPagination = true, PageIndex = 1, PageSize = 2 };
            var page = await repository.GetAlarmRecoveryRecordsAsync(all);
            Assert.Equal(3, page.Totals);
            Assert.Equal(2, page.Rows.Count);
            // ReportUserName comes from the item's creator, and RecordUserName from the record's
            // creator.
            Assert.Equal(("报告人", "记录人"), (page.Rows[0].ReportUserName, page.Rows[0].RecordUserName));
            Assert.Equal(3, await repository.GetAlarmRecoveryRecordsCountAsync(all));
            var byUpdater = new TispRecordAlarmSearchModel { C_StoreCode = store, UpdateUserId = updater.C_UserID.ToString() };
            // UpdateUserId matches C_LastUpdatedBy, giving d then a, newest first. The status-"3"
            // item without an updater is excluded.
            Assert.Equal(new[] { d.C_ID, a.C_ID }, (await repository.GetAlarmRecoveryRecordsAsync(byUpdater)).Rows.Select(r => r.C_ID));
            Assert.Equal(2, await repository.GetAlarmRecoveryRecordsCountAsync(byUpdater));
        }

        [Fact]
        public async Task R3_OneItemWithImages()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "李四");
            var spot = Spot(c, store);
            var item = Item(c, Record(c, spot, user, T0), Content(c, "消防栓"), "0", user, T0, images: 2);
            var repository = new TispRecordItemRepository(c);

            // The alarm view of one item carries store, spot QR code and position, reporter
            // mobile, content name and images.
            var alarm = Assert.Single(await repository.GetAlarmRecordsByRecordItemIdAsync(item.C_ID));
            Assert.Equal((store, spot.C_QRCode, "pos", "1382", "消防栓"), (alarm.C_StoreCode, alarm.C_QRCode, alarm.SpotPosition, alarm.ReportUserMobile, alarm.C_Name));
            Assert.Equal(2, alarm.RecordImageList.Count);
            var detail = Assert.Single(await repository.GetRecordItemByIdAsync(item.C_ID));
            Assert.Equal(("spot", item.C_RecordCode, 2), (detail.SpotName, detail.C_RecordCode, detail.RecordImageList.Count));
            // An unknown item id gives null from both lookups.
            Assert.Null(await repository.GetAlarmRecordsByRecordItemIdAsync(Guid.NewGuid()));
            Assert.Null(await repository.GetRecordItemByIdAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task R4_ItemsOfSpotByQRCode()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "王五");
            var spot = Spot(c, store);
            var content = Content(c, "通道");
            // An older record of the same spot holds a status-"3" item that both QR lookups must
            // leave out.
            Item(c, Record(c, spot, user, T0.AddDays(-1)), content, "3", user, T0.AddDays(-1), updatedBy: user.C_UserID);
            var latest = Record(c, spot, user, T0);
            var normal = Item(c, latest, content, "1", user, T0);
            var open = Item(c, latest, content, "3", user, T0.AddMinutes(1), images: 1);
            Add(c, new TISP_SecurityItem { C_ID = Guid.NewGuid(), C_RecordItemCode = normal.C_ID, C_Status = "1" });
            var repository = new TispRecordItemRepository(c);

            // Only items of the spot's latest record come back. SecurityStatus is taken from the
            // TISP_SecurityItem tied to the item.
            var items = (await repository.GetNewRecordByQRCodeAsync(spot.C_QRCode, store)).ToDictionary(i => i.C_ID);
            Assert.Equal(new[] { normal.C_ID, open.C_ID }.OrderBy(g => g), items.Keys.OrderBy(g => g));
            Assert.Equal("1", items[normal.C_ID].SecurityStatus);
            // The alarm lookup returns only open, the status-"3" item of the latest record.
            Assert.Equal(open.C_ID, Assert.Single(await repository.GetAlarmRecordsByQRCodeAsync(spot.C_QRCode, store)).C_ID);
            // An unknown QR code gives an empty sequence from one method and null from the other.
            Assert.Empty(await repository.GetNewRecordByQRCodeAsync(Code(), store));
            Assert.Null(await repository.GetAlarmRecordsByQRCodeAsync(Code(), store));
        }

        [Fact]
        public async Task R5_ItemsOfOneRecordFlatAndGrouped()
        {
            using var c = _db.NewContext();
            var user = User(c, "赵六");
            var record = Record(c, Spot(c, Code()), user, T0);
            var (c1, c2) = (Content(c, "一"), Content(c, "二"));
            var p = Item(c, record, c1, "1", user, T0.AddMinutes(1), images: 1);
            var q = Item(c, record, c1, "0", user, T0.AddMinutes(2));
            var r = Item(c, record, c2, "1", user, T0.AddMinutes(3));
            var repository = new TispRecordItemRepository(c);

            // The flat list holds every item of the record, whatever its status, with the
            // reporter's name.
            var flat = (await repository.GetRecordsConditionAsync(record.C_ID)).ToList();
            Assert.Equal(3, flat.Count);
            Assert.All(flat, i => Assert.Equal("赵六", i.ReportUserName));
            var grouped = await repository.GetRecordItemsByRecordIdAsync(record.C_ID);
            // Items are grouped by content in creation order: p and q share c1, r stands alone
            // under c2.
            Assert.Equal(new[] { new[] { p.C_ID, q.C_ID }, new[] { r.C_ID } }, grouped.Select(g => g.Select(i => i.C_ID).ToArray()));
            Assert.Null(await repository.GetRecordsConditionAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task R6_ContentPendingAtSpot()
        {
            using var c = _db.NewContext();
            var user = User(c, "钱七");
            var spot = Spot(c, Code());
            var content = Content(c, "电箱");
            Item(c, Record(c, spot, user, T0), content, "0", user, T0);
            var repository = new TispRecordItemRepository(c);

            // One status-"0" item of the content at the spot counts as one pending alarm.
            Assert.Equal(1, await repository.GetContentAlarmCout(content.C_ID, spot.C_Code));
            Item(c, Record(c, spot, user, T0.AddHours(1)), content, "1", user, T0.AddHours(1));
            // A later record with a status-"1" item for the same content brings the count to 0.
            // The newest result at the spot decides.
            Assert.Equal(0, await repository.GetContentAlarmCout(content.C_ID, spot.C_Code));
        }

        [Fact]
        public async Task R7_FirePreventionWeekReportOneAbnormalOneNormal()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "孙八");
            var record = Record(c, Spot(c, store), user, T0);
            var abnormal = GroupContent(c, store, 1, "防火检查");
            var normal = GroupContent(c, store, 1, "疏散检查");
            Item(c, record, abnormal, "3", user, T0);
            Item(c, record, normal, "1", user, T0);
            // Ten days before T0, outside the queried range. If it were counted, the second group
            // would also show as abnormal.
            Item(c, record, normal, "3", user, T0.AddDays(-10));
            var repository = new TispRecordItemRepository(c);

            // Rows are keyed by group name, since each type-1 group gives one row. A status-"3"
            // item gives the abnormal pair, and status "1" gives the normal text with an empty
            // result.
            var report = (await repository.GetFirePreventionWeekRecordAsync(T0.AddDays(-1), T0.AddDays(1), store)).ToDictionary(r => r.C_Name, r => (r.CheckSituation, r.Result));
            Assert.Equal(2, report.Count);
            Assert.Equal(("异常", "未处理"), report["防火检查"]);
            Assert.Equal(("正常", ""), report["疏散检查"]);
            Assert.Empty(await repository.GetFirePreventionWeekRecordAsync(T0, T0, Code()));
        }

        [Fact]
        public async Task R8_FireFightingFacilitiesReport()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "周九");
            var content = GroupContent(c, store, 3, "灭火器", patrolItem: "器材");
            Item(c, Record(c, Spot(c, store), user, T0), content, "3", user, T0);
            var repository = new TispRecordItemRepository(c);

            var patrol = Assert.Single(await repository.GetFireFightingFacilitiesAsync(T0.AddDays(-1), T0.AddDays(1), store));
            var item = Assert.Single(patrol.FireFightingFacilitiesItem);
            // The result reads: spot number, colon, group name, content name, content remark ("-"
            // plus the content name), comma, status text, then "; " and a CRLF.
            Assert.Equal(("器材", "异常", "N1:灭火器灭火器项-灭火器项,未处理; \r\n"), (patrol.C_PatrolItem, item.CheckSituation, item.Result));
        }

        [Fact]
        public async Task R9_HiddenDangerRectificationForm()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "吴十");
            var content = GroupContent(c, store, 2, "隐患");
            Item(c, Record(c, Spot(c, store), user, T0), content, "2", user, T0);
            var repository = new TispRecordItemRepository(c);

            var form = await repository.HiddenDangerRectificationAcceptanceForm(T0.AddDays(-1), T0.AddDays(1), store);
            // Both lines are built from spot number, spot name, content name and the item's
            // inspection content "ic". The implementation line adds a status text for the
            // status-"2" item.
            Assert.Equal("N1 spot 隐患项 ic", Assert.Single(form.RectificationContent));
            Assert.Equal("N1 spot 隐患项 ic 已整改", Assert.Single(form.Implementation));
        }

        [Fact]
        public async Task R10_FireInspectionRecordShowsEachContentsStatus()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "郑一");
            var spot = Spot(c, store);
            var record = Record(c, spot, user, T0.AddHours(9));
            // Each type-4 content is bound to the spot through TISP_SpotContent and recorded at
            // 09:00 with its own status.
            foreach (var (name, status) in new[] { ("防火门", "1"), ("安全出口", "3") })
            {
                var content = GroupContent(c, store, 4, name);
                Add(c, new TISP_SpotContent { C_ID = Guid.NewGuid(), C_SpotCode = spot.C_Code, C_ContentCode = content.C_ID });
                Item(c, record, content, status, user, T0.AddHours(9));
            }
            var repository = new TispRecordItemRepository(c);

            var row = Assert.Single(await repository.GetFireInspectionRecordAsync(T0, T0.AddDays(1), store));
            // Both contents land in one row as name and status column pairs, one pair per content.
            Assert.Equal(("防火门", "1", "安全出口", "3"), (row.Fhm, row.FhmZt, row.Aqck, row.AqckZt));
            // A 09:00 record gives the date followed by " am". The user is the record's creator.
            Assert.Equal((T0.ToString("yyyy-MM-dd") + " am", "郑一"), (row.CreateDate, row.UserName));
            Assert.Empty(await repository.GetFireInspectionRecordAsync(T0, T0.AddDays(1), Code()));
        }

        [Fact]
        public async Task R11_InspectionWorkOrder()
        {
            using var c = _db.NewContext();
            var store = Code();
            var user = User(c, "冯二");
            var content = GroupContent(c, store, 5, "日常", patrolItem: "巡查A", devStore: "DEV1");
            Item(c, Record(c, Spot(c, store), user, T0), content, "1", user, T0);
            var repository = new TispRecordItemRepository(c);

            // The work order is filtered by the group's device store code. Its patrol item and
            // remark come from the group, and each line holds content name, item status and the
            // reporting users.
            var order = Assert.Single(await repository.GetInspectionWorkOrderAsync(T0.AddDays(-1), T0.AddDays(1), store, "DEV1"));
            var line = Assert.Single(order.ContentRecordList);
            Assert.Equal(("巡查A", "gr", "日常项", "1", "冯二"), (order.PatrolItem, order.Remark, line.Name, line.CheckStatus, Assert.Single(line.UserName)));
            Assert.Empty(await repository.GetInspectionWorkOrderAsync(T0.AddDays(-1), T0.AddDays(1), store, "OTHER"));
        }

        [Fact]
        public async Task R12_ItemsByRecordSpaceIdOrCode()
        {
            using var c = _db.NewContext();
            var code = Code();
            // This record holds spot and user details directly in its own columns. The lookups
            // below read those values from the record.
            var record = Add(c, new TISP_Record { C_ID = Guid.NewGuid(), C_Code = code, C_SpotName = "点", C_RadioNumber = "R9", C_SpotPosition = "楼顶", C_SpotAreaName = "区", C_CreateName = "记录人", D_CreateOn = T0 });
            var (space, contentCode) = (Guid.NewGuid(), Code());
            var item = Add(c, new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordId = record.C_ID, SpaceId = space, C_SpotContentCode = contentCode, C_Status = "0", C_CreateName = "报告人", D_CreateOn = T0.AddHours(1), C_AlarmLevel = "3", C_Name = "项名" });
            // A sibling item on the same record and space marked Be_Delete must not appear in any
            // lookup.
            Add(c, new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordId = record.C_ID, SpaceId = space, Be_Delete = true });
            Add(c, new TISP_RecordImage { C_ID = Guid.NewGuid(), C_RecordItemId = item.C_ID, C_ImageURL = "u", RecordImageStatus = "1" });
            Add(c, new TISP_RecordImage { C_ID = Guid.NewGuid(), C_RecordItemId = item.C_ID, C_ImageURL = "deleted", Be_Delete = true });
            // A bare item on an empty record, used to check that a missing image set gives an
            // empty list.
            var bare = Add(c, new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordId = Add(c, new TISP_Record { C_ID = Guid.NewGuid() }).C_ID });
            // Detaching every tracked entity makes the lookups load from the database rather than
            // reuse instances already in memory.
            c.ChangeTracker.Clear();
            var repository = new TispRecordItemRepository(c);

            // Four lookups: by record id, by space id, by record code with an empty item id, and
            // by record code plus content codes. Each must return the same single item with the
            // record's code and only its non-deleted image.
            var lists = new[] { repository.GetListByC_ID(record.C_ID), repository.GetListBySpaceId(space), repository.GetModelByIdOrCode(Guid.Empty, code),
                                         repository.GetModelByIdOrCodeAndContentCode(Guid.Empty, code, new List<string> { contentCode }) };
            foreach (var list in lists)
            {
                var one = Assert.Single(list);
                Assert.Equal((item.C_ID, code, "u"), (one.C_ID, one.C_RecordCode, Assert.Single(one.RecordImageList).C_ImageURL));
                Assert.Equal(("3", "项名"), (one.C_AlarmLevel, one.C_Name));
            }
            // The code-based lookups also fill reporter name and creation time. The content-code
            // variant adds the area name from the record.
            Assert.Equal(("报告人", T0.AddHours(1)), (lists[2][0].ReportUserName, lists[2][0].D_CreateOn));
            Assert.Equal(("报告人", T0.AddHours(1), "区"), (lists[3][0].ReportUserName, lists[3][0].D_CreateOn, lists[3][0].SpotAreaName));
            var model = repository.GetModelById(item.C_ID);
            // The single-item model takes spot name, radio number, recorder and area from the
            // record, and reporter, time, level and name from the item.
            Assert.Equal(("点", "R9", "报告人", "记录人", T0.AddHours(1), "区", "3", "项名", 1), (model.SpotName, model.SpotNumber, model.ReportUserName, model.RecordUserName, model.D_CreateOn, model.SpotAreaName, model.C_AlarmLevel, model.C_Name, model.RecordImageList.Count));
            Assert.Empty(repository.GetModelById(bare.C_ID).RecordImageList);
            // An alarm level of 3 matches the item's "3", while 1 matches nothing and gives an
            // empty result, not null.
            var alarm = Assert.Single(repository.GetRecordIdBycIdListAndParams(new List<Guid> { item.C_ID }, 3, code));
            Assert.Equal(("楼顶", T0.AddHours(1), "3", "项名", 1), (alarm.SpotPosition, alarm.D_CreateOn, alarm.C_AlarmLevel, alarm.C_Name, alarm.RecordImageList.Count));
            Assert.Empty(repository.GetRecordIdBycIdListAndParams(new List<Guid> { item.C_ID }, 1, code));
            // A non-empty item id finds the item even with an unrelated code. The content-code
            // variant also accepts a null list.
            Assert.Equal(item.C_ID, Assert.Single(repository.GetModelByIdOrCode(item.C_ID, Code())).C_ID);
            Assert.Equal(item.C_ID, Assert.Single(repository.GetModelByIdOrCodeAndContentCode(item.C_ID, Code(), null)).C_ID);
            // An empty id with an unknown code makes this lookup return null.
            Assert.Null(repository.GetModelByIdOrCode(Guid.Empty, Code()));
        }
    }
}
