/*
 * Integration tests run repositories for large screens, cameras and AI boxes against a real
 * database shared through the "Db" collection fixture. Each test seeds rows whose codes and names
 * embed fresh GUIDs, so that filters match only that test's rows even when other data is present.
 * Each test then opens a separate context, queries through the repository, and checks the result
 * rows, the names joined from related tables, and the TotalCount that a paged search writes back
 * into its search model. Date-bucketed statistics take "now" from the database clock so that their
 * yyyyMMdd day keys line up with the database's own days.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.HumanTrafficCount;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Repository.LGS;
using Zentato.Inspection.Repository.TAIC;
using Zentato.Inspection.Repository.VMC;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// Every test class in this xUnit collection shares one DbFixture instance, and the tests in
    /// the collection do not run in parallel with one another.
    /// </summary>
    [Collection("Db")]
    public class LgsVmcTaicTests
    {
        /// <summary>
        /// Supplies fresh contexts for seeding and querying, and the generic CRUD round trip used
        /// at the end.
        /// </summary>
        private readonly DbFixture _db;

        public LgsVmcTaicTests(DbFixture db) => _db = db;

        #region helpers

        /// <summary>
        /// A fresh GUID string is used as the key, code or name suffix, so that equality and
        /// substring filters cannot match rows left by other tests or earlier runs.
        /// </summary>
        private static string New() => Guid.NewGuid().ToString();

        /// <summary>
        /// Each seed uses its own short-lived context and saves all of its rows in one SaveChanges
        /// call. The later assertions therefore read from the database and not from entities
        /// tracked in the querying context.
        /// </summary>
        private void Seed(params object[] rows)
        {
            using (var context = _db.NewContext())
            {
                context.AddRange(rows);
                context.SaveChanges();
            }
        }

        /// <summary>NOW() of the database (its CURDATE() is NOW().Date).</summary>
        private DateTime DbNow()
        {
            using (var context = _db.NewContext())
            {
                // Reads the first cell of the single-row result and casts it to DateTime.
                return (DateTime)context.Database.SqlQuery("SELECT NOW()").Rows[0][0];
            }
        }

        /// <summary>
        /// A store carries a Guid id plus a unique code and name, and other tables join to it on
        /// C_Code.
        /// </summary>
        private static TPNT_Store Store() => new TPNT_Store { C_ID = Guid.NewGuid(), C_Code = New(), C_Name = "store" + New() };

        /// <summary>
        /// A code-detail row acts as a type lookup: other tables store its C_Code, and queries
        /// return its C_Name or C_Value.
        /// </summary>
        private static TBDM_CodeDetail Code() => new TBDM_CodeDetail { C_Code = New(), C_Name = "type" + New(), C_Value = "value" + New() };

        /// <summary>
        /// A device is keyed by a string id, and that id is the device code used in bindings and in
        /// the statistics calls.
        /// </summary>
        private static TDEV_DevStore Dev() => new TDEV_DevStore { C_ID = New(), C_Name = "dev" + New(), C_Status = "1", C_NumberCode = "no" + New() };

        /// <summary>A device with one spot; returns (device code, spot code).</summary>
        private (string, Guid) Device()
        {
            var dev = Dev();
            // The spot links to the device through C_DevStoreCode. Ops and inspection rows
            // reference the spot, while repair orders reference the device directly, so per-device
            // statistics reach ops and inspections through this spot.
            var spot = new TDEV_DevSpot { C_ID = Guid.NewGuid(), C_SpotCode = Guid.NewGuid(), C_DevStoreCode = dev.C_ID };
            Seed(dev, spot);
            return (dev.C_ID, spot.C_SpotCode);
        }

        /// <summary>
        /// Builds an ops row for a spot with the given status and creation time. The tests rely
        /// only on these three varying fields.
        /// </summary>
        private static TMTN_DevOps Ops(Guid spot, string status, DateTime on) => new TMTN_DevOps { C_ID = New(), C_SpotCode = spot, C_Status = status, D_CreateOn = on };

        /// <summary>
        /// Repair orders point at the device code, not at the spot.
        /// </summary>
        private static TMTN_RepairOrder Repair(string dev, string status, DateTime on) => new TMTN_RepairOrder { C_ID = New(), C_DevStoreCode = dev, C_Status = status, D_CreateOn = on };

        /// <summary>
        /// Builds an inspection record for a spot; its id is a Guid, unlike the string ids of ops
        /// and repair rows.
        /// </summary>
        private static TISP_Record Isp(Guid spot, string status, DateTime on) => new TISP_Record { C_ID = Guid.NewGuid(), C_SpotCode = spot, C_Status = status, D_CreateOn = on };

        /// <summary>
        /// Both status and run status default to "1", which is the value the camera search filters
        /// on in L8. The sort value decides which camera lands on a page.
        /// </summary>
        private static TVMC_Camera Camera(string store, string type, int sort, string status = "1") => new TVMC_Camera
        {
            C_ID = New(), C_Name = "cam" + New(), C_CameraNo = "no" + New(), C_RunStatus = "1", C_Status = status, C_Serial = "s1",
            C_CameraCode = New(), C_Type = type, C_VideoURL = "rtsp://v", C_StoreCode = store, I_Sort = sort, D_CreateOn = DateTime.Now
        };

        #endregion

        [Fact]
        public async Task L1_LargeScreenListFiltersAndPages()
        {
            var store = Store();
            var now = DateTime.Now;
            // Three screens have statuses 1, 1 and 0 and are created one minute apart, so their
            // creation order is fixed.
            var screens = new[] { "1", "1", "0" }.Select((status, i) => new TLGS_LargeScreen
            { C_ID = New(), C_Name = "screen" + New(), C_StoreCode = store.C_Code, C_Status = status, D_CreateOn = now.AddMinutes(i) }).ToArray();
            // The screens are cast to object and the store is appended, so that everything fits
            // the params object[] of Seed in one save.
            Seed(screens.Cast<object>().Append(store).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new LGSLargeScreenRepository(context);
                var search = new LargeScreenSearch { C_StoreCode = store.C_Code, C_Status = "1", IsPagination = true, PageIndex = 1, PageSize = 1 };
                var page = (await repository.GetConditionAsync(search)).ToList();
                // Two screens match the store and status "1". The total counts every match, not
                // just the one row on the page.
                Assert.Equal(2, search.TotalCount);
                // With a page size of 1, page 1 holds screens[1], the later of the two matches, so
                // newer screens come first.
                Assert.Equal(screens[1].C_ID, Assert.Single(page).C_ID);
                Assert.Equal(store.C_Name, page[0].C_StoreName);

                // Dropping the 6-character "screen" prefix leaves only the GUID part of the name.
                // The name filter still matches, so it is a partial match and not an exact one.
                var byId = await repository.GetConditionAsync(new LargeScreenSearch { C_ID = screens[2].C_ID, C_Name = screens[2].C_Name.Substring(6) });
                Assert.Equal("0", Assert.Single(byId).C_Status);

                var none = new LargeScreenSearch { C_StoreCode = store.C_Code, C_Status = "9", IsPagination = true, PageIndex = 1, PageSize = 5 };
                // A search with no matches returns null rather than an empty list, and it still
                // resets TotalCount to 0.
                Assert.Null(await repository.GetConditionAsync(none));
                Assert.Equal(0, none.TotalCount);
            }
        }

        [Fact]
        public async Task L2_DailyDevOpsRepairIspCountsCountEachRowOnce()
        {
            var (dev, spot) = Device();
            var now = DbNow();
            // Today holds ops statuses 4, 3 and 0, repair statuses 4, 4 and 3, and one inspection
            // with status 1. Yesterday holds one inspection with status 2.
            Seed(Ops(spot, "4", now), Ops(spot, "3", now), Ops(spot, "0", now),
                Repair(dev, "4", now), Repair(dev, "4", now), Repair(dev, "3", now),
                Isp(spot, "1", now), Isp(spot, "2", now.AddDays(-1)));
            using (var context = _db.NewContext())
            {
                var repository = new LGSLargeScreenRepository(context);
                var week = (await repository.DevOpsRepairISP7DaysStatistics(dev)).ToList();
                var month = (await repository.DevOpsRepairISP30DaysStatistics(dev)).ToList();
                // The window spans 7 or 30 days, and a day with no rows still produces an entry.
                Assert.Equal(7, week.Count);
                Assert.Equal(30, month.Count);
                foreach (var days in new[] { week, month })
                {
                    // Day keys are strings formatted as yyyyMMdd from the database date.
                    var today = days.Single(d => d.SpecificDay == now.ToString("yyyyMMdd"));
                    // The three ops rows give a total of 2, so the status-"0" row falls in neither
                    // bucket. The two status-"4" repairs count 2 on one side and the status-"3"
                    // repair counts 1, for a total of 3. Each total equals the rows seeded, so
                    // joining ops, repairs and inspections for one device does not multiply rows.
                    Assert.Equal(new long[] { 1, 1, 2, 2, 1, 3, 1, 0, 1 }, new[] { today.DevOpsNormal, today.DevOpsAbnormal, today.DevOpsTotal,
                        today.RepairOrderNormal, today.RepairOrderAbnormal, today.RepairOrderTotal, today.ISPNormal, today.ISPAbnormal, today.ISPTotal });
                    var yesterday = days.Single(d => d.SpecificDay == now.AddDays(-1).ToString("yyyyMMdd"));
                    // Yesterday shows no ops rows, while its single status-"2" inspection counts
                    // as abnormal.
                    Assert.Equal(new long[] { 0, 1, 1 }, new[] { yesterday.DevOpsTotal, yesterday.ISPAbnormal, yesterday.ISPTotal });
                }
            }
        }

        [Fact]
        public async Task L3_StatusPerDayOverNDays()
        {
            var (dev, spot) = Device();
            var now = DbNow();
            Seed(Ops(spot, "2", now), Ops(spot, "5", now.AddDays(-2)), Ops(spot, "0", now),
                Repair(dev, "7", now), Repair(dev, "1", now.AddDays(-1)), Isp(spot, "3", now.AddDays(-1)));
            using (var context = _db.NewContext())
            {
                var repository = new LGSLargeScreenRepository(context);
                // Asking for 3 days returns 4 entries, which covers today and the three days
                // before it.
                var ops = (await repository.DevOpsDaysStatistics(dev, 3)).ToDictionary(d => d.SpecificDay);
                Assert.Equal(4, ops.Count);
                // Of today's ops statuses 2 and 0, only status 2 counts: Status2 is 1 and
                // StatusTotal is 1. Per-status counts are decimal, while the total is a long.
                Assert.Equal((1m, 1L), (ops[now.ToString("yyyyMMdd")].Status2, ops[now.ToString("yyyyMMdd")].StatusTotal));
                Assert.Equal(1m, ops[now.AddDays(-2).ToString("yyyyMMdd")].Status5);

                // A value of 0 days leaves just today. Yesterday's status-"1" repair is outside
                // the window.
                var repairsToday = Assert.Single(await repository.RepairOrderDaysStatistics(dev, 0));
                Assert.Equal((now.ToString("yyyyMMdd"), 1m, 1L), (repairsToday.SpecificDay, repairsToday.Status7, repairsToday.StatusTotal));

                var isp = (await repository.ISPDaysStatistics(dev, 1)).ToDictionary(d => d.SpecificDay);
                Assert.Equal(2, isp.Count);
                Assert.Equal((1m, 1L), (isp[now.AddDays(-1).ToString("yyyyMMdd")].Status3, isp[now.AddDays(-1).ToString("yyyyMMdd")].StatusTotal));
                // Today has no inspection rows, yet its entry is still present with a total of 0.
                Assert.Equal(0L, isp[now.ToString("yyyyMMdd")].StatusTotal);
            }
        }

        [Fact]
        public async Task L4_StatusPieOverMonthsWithAndWithoutDevice()
        {
            var (dev, spot) = Device();
            var now = DbNow();
            using (var context = _db.NewContext())
            {
                var repository = new LGSLargeScreenRepository(context);
                // Baselines are read before seeding because a null or empty device code covers
                // every device in the database, and the later checks compare only the increase.
                var opsBefore = await repository.GeDevOpsStatisticsMonthPieAsync(null, 1);
                var repairsBefore = await repository.GeRepairOrderStatisticsMonthPieAsync("", 1);
                // Each device gets ops statuses 1, 3 and 0 now plus a status-"4" row dated three
                // months back, and repair statuses 2 now and 6 dated three months back.
                Seed(Ops(spot, "1", now), Ops(spot, "3", now), Ops(spot, "4", now.AddMonths(-3)), Ops(spot, "0", now),
                    Repair(dev, "2", now), Repair(dev, "6", now.AddMonths(-3)));

                var ops = await repository.GeDevOpsStatisticsMonthPieAsync(dev, 1);
                // Within one month, statuses 1 and 3 each add 1 to Approval and RepairOn, and the
                // status-"0" row adds to none of the four fields.
                Assert.Equal(new[] { 1m, 0m, 1m, 0m }, new[] { ops.Approval, ops.Confirm, ops.RepairOn, ops.Complete });
                // Complete rises from 0 to 1 when 0 is passed, and the only row outside the
                // one-month window is the three-month-old one. Passing 0 therefore widens the
                // period rather than narrowing it.
                Assert.Equal(1m, (await repository.GeDevOpsStatisticsMonthPieAsync(dev, 0)).Complete);
                var allOps = await repository.GeDevOpsStatisticsMonthPieAsync(null, 1);
                // A null device counts the new rows together with everything already present, so
                // Approval and RepairOn each rise by exactly one.
                Assert.Equal((opsBefore.Approval + 1, opsBefore.RepairOn + 1), (allOps.Approval, allOps.RepairOn));

                var repairs = await repository.GeRepairOrderStatisticsMonthPieAsync(dev, 1);
                // Within one month, the status-"2" repair shows up as Confirm, and the
                // three-month-old status-"6" repair is not counted.
                Assert.Equal((1m, 0m), (repairs.Confirm, repairs.RepairRework));
                // Widening with 0 brings the three-month-old repair into RepairRework.
                Assert.Equal(1m, (await repository.GeRepairOrderStatisticsMonthPieAsync(dev, 0)).RepairRework);
                // An empty-string device code behaves like null and counts across all devices.
                Assert.Equal(repairsBefore.Confirm + 1, (await repository.GeRepairOrderStatisticsMonthPieAsync("", 1)).Confirm);
            }
        }

        [Fact]
        public async Task L5_LargeScreenControlsListAndDelete()
        {
            var screen = New();
            var type = Code();
            var now = DateTime.Now;
            // Two controls carry the seeded type and one carries an "other" type with no
            // code-detail row. All three are active and created a minute apart.
            var controls = Enumerable.Range(0, 3).Select(i => new TLGS_LargeScreenControl
            { C_ID = New(), C_ControlName = "ctl" + i, C_LargeScreenCode = screen, C_Type = i < 2 ? type.C_Code : "other", C_Status = "1", D_CreateOn = now.AddMinutes(i) }).ToArray();
            Seed(controls.Cast<object>().Append(type).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new LargeScreenControlRepository(context);
                // Screen, type, status and the shared "ctl" name prefix narrow the search to the
                // first two controls, and the search asks for page 2 of size 1.
                var search = new LargeScreenControlSearch { C_LargeScreenCode = screen, C_Type = type.C_Code, C_Status = "1", C_ControlName = "ctl", IsPagination = true, PageIndex = 2, PageSize = 1 };
                var page = (await repository.GetConditionAsync(search)).ToList();
                Assert.Equal(2, search.TotalCount);
                // Page 2 holds controls[0], the older match, so the list is ordered newest first.
                // The type name is joined through the code detail's C_Code.
                Assert.Equal((controls[0].C_ID, type.C_Name), (Assert.Single(page).C_ID, page[0].C_TypeName));
                // The control with the "other" type has no matching code-detail row, yet it is
                // still returned when searched by id.
                Assert.Single(await repository.GetConditionAsync(new LargeScreenControlSearch { C_ID = controls[2].C_ID }));

                // The first delete removes rows and reports true. The second finds nothing left
                // and reports false.
                Assert.True(await repository.DeleteByLargeScreenCodeAsync(screen));
                Assert.False(await repository.DeleteByLargeScreenCodeAsync(screen));
                Assert.Null(await repository.GetConditionAsync(new LargeScreenControlSearch { C_LargeScreenCode = screen }));
            }
        }

        [Fact]
        public async Task L6_LargeScreenTemplatesList()
        {
            var type = Code();
            var now = DateTime.Now;
            // Two templates share the type and have statuses 1 and 0, with the second created one
            // minute later.
            var templates = new[] { "1", "0" }.Select((status, i) => new TLGS_LargeScreenTemplate
            { C_ID = New(), C_Name = "tpl" + New(), C_Type = type.C_Code, C_Status = status, D_CreateOn = now.AddMinutes(i) }).ToArray();
            Seed(type, templates[0], templates[1]);
            using (var context = _db.NewContext())
            {
                var repository = new lgsLargeScreenTemplateRepository(context);
                var search = new LargeScreenTemplateSearch { C_Type = type.C_Code, IsPagination = true, PageIndex = 1, PageSize = 10 };
                // With no status filter both templates come back, newest first: templates[1] and
                // then templates[0].
                Assert.Equal(new[] { templates[1].C_ID, templates[0].C_ID }, (await repository.GetConditionAsync(search)).Select(t => t.C_ID));
                Assert.Equal(2, search.TotalCount);

                // Status, name and id filters combine, leaving the one active template, with its
                // type name joined from the code detail.
                var one = await repository.GetConditionAsync(new LargeScreenTemplateSearch { C_Status = "1", C_Name = templates[0].C_Name, C_ID = templates[0].C_ID });
                Assert.Equal(type.C_Name, Assert.Single(one).C_TypeName);
            }
        }

        [Fact]
        public async Task L7_LargeScreenEventsListAndStatus()
        {
            var control = new TLGS_LargeScreenControl { C_ID = New(), C_ControlName = "ctl" + New(), D_CreateOn = DateTime.Now };
            var dev = Dev();
            var box = new TDEV_Box { C_ID = New(), C_Name = "box" + New() };
            var type = Code();
            // The event references a control, a device, a box and a type code, and all four are
            // seeded so that every name join can resolve.
            var evt = new TLGS_LargeScreenEvent
            {
                C_ID = New(), C_Name = "evt" + New(), C_ControlCode = control.C_ID, C_DevStoreCode = dev.C_ID,
                C_BoxCode = box.C_ID, C_Type = type.C_Code, C_Status = "1", D_CreateOn = DateTime.Now
            };
            Seed(control, dev, box, type, evt);
            using (var context = _db.NewContext())
            {
                var repository = new LargeScreenEventRepository(context);
                var search = new LargeScreenEventSearch { C_ControlCode = control.C_ID, C_DevStoreCode = dev.C_ID, C_BoxCode = box.C_ID, C_Type = type.C_Code, C_Name = evt.C_Name };
                var found = Assert.Single(await repository.GetConditionAsync(search));
                // Each referenced row contributes its display name to the result.
                Assert.Equal((control.C_ControlName, dev.C_Name, box.C_Name, type.C_Name), (found.C_ControlName, found.C_DevStoreName, found.C_BoxName, found.C_TypeName));
                Assert.Equal(1, search.TotalCount);

                // The status update reports true on success, and later searches see the new status
                // because they query the database again.
                Assert.True(await repository.UpdateLargeScreenEventStatusBYId(evt.C_ID, "2"));
                Assert.Single(await repository.GetConditionAsync(new LargeScreenEventSearch { C_ID = evt.C_ID, C_Status = "2" }));
                // Once the status is "2", searching for the old status "1" finds nothing and
                // returns null.
                Assert.Null(await repository.GetConditionAsync(new LargeScreenEventSearch { C_ID = evt.C_ID, C_Status = "1" }));
            }
        }

        [Fact]
        public async Task L8_CamerasListByStoreOrgDeviceAndPage()
        {
            var store = Store();
            var org = Guid.NewGuid();
            var type = Code();
            var template = new TVMC_CameraTemplate { C_ID = New(), C_Name = "tpl" + New(), D_CreateOn = DateTime.Now };
            // Cameras get sort values 2 and 1 with status "1", and sort 3 with status "0". Only
            // cameras[1] is linked to the template.
            var cameras = new[] { Camera(store.C_Code, type.C_Code, 2), Camera(store.C_Code, type.C_Code, 1), Camera(store.C_Code, type.C_Code, 3, "0") };
            cameras[1].C_CameraTempCode = template.C_ID;
            var dev = New();
            // The store-org row maps the org GUID to the store, and the device binding ties
            // cameras[0] to a device code that has no device row.
            Seed(cameras.Cast<object>().Concat(new object[] { store, type, template,
                new TPNT_StoreOrg { C_ID = Guid.NewGuid(), C_OrgCode = org, C_StoreCode = store.C_Code },
                new TVMC_DevCamera { C_ID = New(), C_CameraCode = cameras[0].C_ID, C_DevStoreCode = dev, D_CreateOn = DateTime.Now } }).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new VmcCameraRepository(context);
                // The org filter reaches cameras through the store-org mapping. Status and run
                // status "1" leave two matches, and the page holds one.
                var search = new VmcCameraSearch { C_OrgCode = org.ToString(), C_Status = "1", C_RunStatus = "1", IsPagination = true, PageIndex = 1, PageSize = 1 };
                var first = Assert.Single(await repository.GetConditionAsync(search));
                Assert.Equal(2, search.TotalCount);
                // The first page holds cameras[1], which has sort 1, so cameras are ordered by
                // ascending I_Sort. The template name and the type's name and value are filled
                // from joins.
                Assert.Equal((cameras[1].C_ID, template.C_Name, store.C_Name, type.C_Name, type.C_Value), (first.C_ID, first.C_CameraTempName, first.C_StoreName, first.C_TypeName, first.TypeValue));

                // Searching by device code goes through the binding table and returns only the
                // bound camera.
                Assert.Equal(cameras[0].C_ID, Assert.Single(await repository.GetConditionAsync(new VmcCameraSearch { C_DevCode = dev })).C_ID);
                // No status filter is given, so the status-"0" camera is still found by store,
                // name and id.
                var byName = new VmcCameraSearch { C_StoreCode = store.C_Code, C_Name = cameras[2].C_Name, C_ID = cameras[2].C_ID };
                Assert.Single(await repository.GetConditionAsync(byName));
                Assert.Null(await repository.GetConditionAsync(new VmcCameraSearch { C_StoreCode = store.C_Code, C_Status = "9" }));
            }
        }

        [Fact]
        public async Task L9_CameraTemplatesListWithCreator()
        {
            var user = new TSYS_User { C_UserID = Guid.NewGuid(), C_Name = "creator" + New() };
            var prefix = "camtpl" + New();
            // Sort values 2 and 1 are given in that order, so the expected result runs against
            // insertion order.
            var templates = new[] { 2, 1 }.Select(sort => new TVMC_CameraTemplate
            { C_ID = New(), C_Name = prefix + sort, C_Status = "1", C_CreateBy = user.C_UserID, I_Sort = sort, D_CreateOn = DateTime.Now }).ToArray();
            Seed(user, templates[0], templates[1]);
            using (var context = _db.NewContext())
            {
                var repository = new VmcCameraTemplateRepository(context);
                var search = new VmcCameraTemplateSearch { C_Name = prefix, C_Status = "1", IsPagination = true, PageIndex = 1, PageSize = 10 };
                var list = (await repository.GetConditionAsync(search)).ToList();
                // Ascending I_Sort puts templates[1] (sort 1) ahead of templates[0].
                Assert.Equal(new[] { templates[1].C_ID, templates[0].C_ID }, list.Select(t => t.C_ID));
                // The creator name comes from the user row that matches C_CreateBy.
                Assert.All(list, t => Assert.Equal(user.C_Name, t.C_CreateName));
                Assert.Equal(2, search.TotalCount);
                Assert.Single(await repository.GetConditionAsync(new VmcCameraTemplateSearch { C_ID = templates[0].C_ID }));
            }
        }

        [Fact]
        public async Task L10_CameraMigrationsListWithStoreNames()
        {
            var from = Store();
            var to = Store();
            var camera = New();
            // One migration row records the previous and the current store codes for a camera
            // code, and both stores are seeded.
            var migrate = new TVMC_CameraMigrate { C_ID = New(), C_Name = "mig" + New(), C_CameraCode = camera, C_LastStoreCode = from.C_Code, C_CurrentStoreCode = to.C_Code, D_CreateOn = DateTime.Now };
            Seed(from, to, migrate);
            using (var context = _db.NewContext())
            {
                var repository = new VmcCameraMigrateRepository(context);
                var search = new VmcCameraMigrateSearch { C_CameraCode = camera, C_Name = migrate.C_Name, IsPagination = true, PageIndex = 1, PageSize = 10 };
                var found = Assert.Single(await repository.GetConditionAsync(search));
                // The two store codes are resolved separately into their store names.
                Assert.Equal((from.C_Name, to.C_Name, 1), (found.C_LastStoreName, found.C_CurrentStoreName, search.TotalCount));
                // The camera code matches no row, and the repository returns null for this paged
                // search without a page size or index set.
                Assert.Null(await repository.GetConditionAsync(new VmcCameraMigrateSearch { C_CameraCode = New(), IsPagination = true }));
            }
        }

        [Fact]
        public async Task L11_CameraDeviceBindings()
        {
            var type = Code();
            // The camera's store code is a fresh value with no store row, so this test does not
            // depend on a store join.
            var camera = Camera(New(), type.C_Code, 1);
            var devs = new[] { Dev(), Dev() };
            var bindings = devs.Select(d => new TVMC_DevCamera { C_ID = New(), C_CameraCode = camera.C_ID, C_DevStoreCode = d.C_ID, C_Status = "1", D_CreateOn = DateTime.Now }).ToArray();
            var aiBox = new TaicAibox { C_ID = New(), C_AIBoxNo = "box" + New(), D_CreateOn = DateTime.Now };
            // The AI box is linked to the camera; the link holds the box's id, while the lookup
            // below is given the box number.
            var link = new TAIC_DevAIBox { C_ID = Guid.NewGuid(), C_CameraCode = camera.C_ID, C_AIBoxCode = aiBox.C_ID };
            Seed(type, camera, devs[0], devs[1], bindings[0], bindings[1], aiBox, link);
            using (var context = _db.NewContext())
            {
                var repository = new VMCDevCameraRepository(context);
                var search = new VmcDevSearch { C_CameraCode = camera.C_ID, C_DevStoreCode = devs[1].C_ID, C_Status = "1", IsPagination = true, PageIndex = 1, PageSize = 5 };
                var found = Assert.Single(await repository.GetConditionAsync(search));
                // Codes carries the camera's C_CameraCode, and the type value, device name, device
                // number and video URL are all joined in.
                Assert.Equal((camera.C_Name, camera.C_CameraCode, type.C_Value, devs[1].C_Name, devs[1].C_NumberCode, camera.C_VideoURL),
                    (found.C_CameraName, found.Codes, found.C_CameraTypeValue, found.C_DevStoreName, found.C_NumberCode, found.C_VideoURL));
                Assert.Equal(1, search.TotalCount);

                // The lookup follows box number, then box link, then camera, then device bindings,
                // and returns both device codes. Both sides are sorted because the result order is
                // not fixed.
                Assert.Equal(devs.Select(d => d.C_ID).OrderBy(c => c), (await repository.GetDevStoreCodeByAIBoxId(aiBox.C_AIBoxNo)).OrderBy(c => c));
                // An unknown box number gives an empty sequence, not null.
                Assert.Empty(await repository.GetDevStoreCodeByAIBoxId(New()));

                // Removing the bindings of one device leaves the other binding in place, which is
                // then removed by camera code.
                Assert.True(await repository.DeleteBYDevStoreCode(devs[0].C_ID));
                Assert.Single(await repository.GetConditionAsync(new VmcDevSearch { C_CameraCode = camera.C_ID }));
                Assert.True(await repository.DeleteBYCameraCode(camera.C_ID));
                Assert.Null(await repository.GetConditionAsync(new VmcDevSearch { C_CameraCode = camera.C_ID }));
            }
        }

        [Fact]
        public async Task L12_AiBoxesListFiltersAndPages()
        {
            var store = Store();
            var template = new TaicAiboxTemplate { C_ID = New(), C_Name = "aitpl" + New() };
            var now = DateTime.Now;
            // Statuses here are integers (1, 1 and 0), numbers and QR codes end in the index, and
            // sort is the index plus 5.
            var boxes = new[] { 1, 1, 0 }.Select((status, i) => new TaicAibox
            {
                C_ID = New(), C_Name = "ai" + New(), C_AIBoxNo = "no" + i, C_QRCode = "qr" + i, C_AIBoxTemplateCode = template.C_ID,
                C_StoreCode = store.C_Code, I_Sort = i + 5, C_Status = status, C_RunStatus = "1", D_CreateOn = now.AddMinutes(i)
            }).ToArray();
            Seed(boxes.Cast<object>().Append(store).Append(template).ToArray());
            using (var context = _db.NewContext())
            {
                var repository = new TaicAIBoxRepository(context);
                // Store, status 1 and the "ai" name prefix give two matches, and a page of one
                // holds a single box.
                var search = new AiBoxSearchModel { CStoreCode = store.C_Code, CStatus = 1, Name = "ai", IsPagination = true, PageIndex = 1, PageSize = 1 };
                var box = Assert.Single(await repository.GetList(search));
                Assert.Equal(2, search.TotalCount);
                // boxes[1] comes first. It is both the later-created and the higher-sorted of the
                // two matches, with sort 6 (index 1 plus 5).
                Assert.Equal((boxes[1].C_ID, "no1", "qr1", template.C_ID, template.C_Name, store.C_Name, 6, 1),
                    (box.CId, box.CAiboxNo, box.CQrcode, box.CAIBoxTemplateCode, box.CAIBoxTemplateName, box.CStoreName, box.I_Sort, box.CStatus));

                var none = new AiBoxSearchModel { CStoreCode = store.C_Code, Name = "missing" };
                // Unlike GetConditionAsync, GetList returns an empty sequence when nothing
                // matches, and it sets TotalCount to 0.
                Assert.Empty(await repository.GetList(none));
                Assert.Equal(0, none.TotalCount);
            }
        }

        [Fact]
        public async Task L13_CrudOfImageLibraryAiBoxTemplatesAndMigrations()
        {
            // Three separate GUID strings give each entity its own id.
            var (image, template, migrate) = (New(), New(), New());
            // Each call passes a factory that builds the repository from a context, a new entity,
            // and that entity's id.
            await _db.CrudAsync(c => new ImageLibraryRepository(c), new TLGS_ImageLibrary { C_ID = image }, image);
            await _db.CrudAsync(c => new TaicAIBoxTemplateRepository(c), new TaicAiboxTemplate { C_ID = template, C_Name = "t" }, template);
            await _db.CrudAsync(c => new TaicAIBoxMigrateRepository(c), new TaicAiboxMigrate { C_ID = migrate }, migrate);
        }
    }
}
