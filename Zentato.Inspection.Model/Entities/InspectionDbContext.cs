/*
 * Defines the EF Core context for the whole inspection database, with one DbSet property for each
 * entity class and no model configuration override, so keys and column names come from the entity
 * classes' own [Key] attributes and property names. The caller supplies all options. DbFixture
 * builds MariaDB options, opens a new context for each step through NewContext, and runs
 * EnsureDeleted and then EnsureCreated, which creates a table for every entity type exposed here.
 * Repositories are built from a context and read and write through these sets.
 */
using Microsoft.EntityFrameworkCore;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// A DbContext tracks the entities it loads and is not safe for concurrent use, so the test
    /// fixture opens a fresh context inside a using block for each step instead of sharing one.
    /// </summary>
    public class InspectionDbContext : DbContext
    {
        /// <summary>
        /// This is the only constructor, so the provider, connection string and server version must
        /// already be in the options, as DbFixture sets them with UseMySql. A context built from
        /// options with no provider throws when it is first used.
        /// </summary>
        public InspectionDbContext(DbContextOptions<InspectionDbContext> options) : base(options)
        {
        }

        /// <summary>
        /// Every DbSet adds its type to the model. By EF Core convention the table name is taken
        /// from the property name, so renaming a property changes the table the context expects
        /// unless a mapping overrides it.
        /// </summary>
        public DbSet<TAIC_DevAIBox> TAIC_DevAIBox { get; set; }
        public DbSet<TBDM_Area> TBDM_Area { get; set; }
        public DbSet<TBDM_City> TBDM_City { get; set; }
        /// <summary>
        /// TBDM_CodeDetail and TBDM_CodeMain are both keyed by a single string C_Code, so a detail
        /// code must be unique across the whole table, not just within one C_MainCode.
        /// </summary>
        public DbSet<TBDM_CodeDetail> TBDM_CodeDetail { get; set; }
        public DbSet<TBDM_CodeMain> TBDM_CodeMain { get; set; }
        public DbSet<TBDM_Prov> TBDM_Prov { get; set; }
        public DbSet<TDEV_Box> TDEV_Box { get; set; }
        public DbSet<TDEV_BoxDevSpot> TDEV_BoxDevSpot { get; set; }
        public DbSet<TDEV_BoxTemplate> TDEV_BoxTemplate { get; set; }
        public DbSet<TDEV_Cmd> TDEV_Cmd { get; set; }
        public DbSet<TDEV_CmdInstruction> TDEV_CmdInstruction { get; set; }
        public DbSet<TDEV_DevAlert> TDEV_DevAlert { get; set; }
        public DbSet<TDEV_DevAlertConfig> TDEV_DevAlertConfig { get; set; }
        public DbSet<TDEV_DevBox> TDEV_DevBox { get; set; }
        public DbSet<TDEV_DevBoxMigrate> TDEV_DevBoxMigrate { get; set; }
        public DbSet<TDEV_DevData> TDEV_DevData { get; set; }
        public DbSet<TDEV_DevDataConfig> TDEV_DevDataConfig { get; set; }
        public DbSet<TDEV_DevOpeAccount> TDEV_DevOpeAccount { get; set; }
        public DbSet<TDEV_DevOpeAccountConfig> TDEV_DevOpeAccountConfig { get; set; }
        public DbSet<TDEV_DevSpot> TDEV_DevSpot { get; set; }
        public DbSet<TDEV_DevStore> TDEV_DevStore { get; set; }
        public DbSet<TDEV_DevStoreDoc> TDEV_DevStoreDoc { get; set; }
        public DbSet<TDEV_DevStoreLog> TDEV_DevStoreLog { get; set; }
        public DbSet<TDEV_DevStoreMigrate> TDEV_DevStoreMigrate { get; set; }
        /// <summary>
        /// TDEV_Device is keyed by its string C_Code rather than an ID column, so Find and any
        /// by-id repository call on this set take that code.
        /// </summary>
        public DbSet<TDEV_Device> TDEV_Device { get; set; }
        public DbSet<TDEV_DevicePart> TDEV_DevicePart { get; set; }
        public DbSet<TDEV_DeviceTempArchives> TDEV_DeviceTempArchives { get; set; }
        public DbSet<TDEV_DeviceTempOpsContent> TDEV_DeviceTempOpsContent { get; set; }
        public DbSet<TDEV_DeviceTemplate> TDEV_DeviceTemplate { get; set; }
        public DbSet<TDEV_Hand> TDEV_Hand { get; set; }
        public DbSet<TDEV_Instruction> TDEV_Instruction { get; set; }
        public DbSet<TDEV_MaintenanceKnowledge> TDEV_MaintenanceKnowledge { get; set; }
        public DbSet<TDEV_MaintenancePlan> TDEV_MaintenancePlan { get; set; }
        public DbSet<TDEV_MaintenancePlanContent> TDEV_MaintenancePlanContent { get; set; }
        public DbSet<TDEV_MaintenanceTemplate> TDEV_MaintenanceTemplate { get; set; }
        public DbSet<TDEV_WebScada> TDEV_WebScada { get; set; }
        public DbSet<TDEV_WebScadaDevSpot> TDEV_WebScadaDevSpot { get; set; }
        public DbSet<TISP_Content> TISP_Content { get; set; }
        /// <summary>
        /// TISP_ContentGroup's Guid key property is G_ID, unlike the C_ID of TISP_Content, so code
        /// that looks up keys by property name must use G_ID here.
        /// </summary>
        public DbSet<TISP_ContentGroup> TISP_ContentGroup { get; set; }
        public DbSet<TISP_ContentGroupItem> TISP_ContentGroupItem { get; set; }
        public DbSet<TISP_Record> TISP_Record { get; set; }
        public DbSet<TISP_RecordImage> TISP_RecordImage { get; set; }
        public DbSet<TISP_RecordItem> TISP_RecordItem { get; set; }
        public DbSet<TISP_Region> TISP_Region { get; set; }
        public DbSet<TISP_Report> TISP_Report { get; set; }
        public DbSet<TISP_Route> TISP_Route { get; set; }
        public DbSet<TISP_SecurityImage> TISP_SecurityImage { get; set; }
        public DbSet<TISP_SecurityItem> TISP_SecurityItem { get; set; }
        public DbSet<TISP_Spot> TISP_Spot { get; set; }
        public DbSet<TISP_SpotContent> TISP_SpotContent { get; set; }
        public DbSet<TISP_SpotRegion> TISP_SpotRegion { get; set; }
        public DbSet<TISP_SpotRoute> TISP_SpotRoute { get; set; }
        public DbSet<TISP_SpotUser> TISP_SpotUser { get; set; }
        public DbSet<TLGS_ImageLibrary> TLGS_ImageLibrary { get; set; }
        public DbSet<TLGS_LargeScreen> TLGS_LargeScreen { get; set; }
        public DbSet<TLGS_LargeScreenControl> TLGS_LargeScreenControl { get; set; }
        public DbSet<TLGS_LargeScreenEvent> TLGS_LargeScreenEvent { get; set; }
        public DbSet<TLGS_LargeScreenTemplate> TLGS_LargeScreenTemplate { get; set; }
        /// <summary>
        /// The key types differ between sets. TMTN_AlarmHandleRecordApp is keyed by a string and
        /// its repository declares string as its id type, while TMTN_DevOpsContent and
        /// TMTN_RepairOrderItem use Guid. A repository's id type must match its entity's key type.
        /// </summary>
        public DbSet<TMTN_AlarmHandleRecord> TMTN_AlarmHandleRecord { get; set; }
        public DbSet<TMTN_AlarmHandleRecordApp> TMTN_AlarmHandleRecordApp { get; set; }
        public DbSet<TMTN_AlarmOrder> TMTN_AlarmOrder { get; set; }
        public DbSet<TMTN_AlarmShadowRecord> TMTN_AlarmShadowRecord { get; set; }
        public DbSet<TMTN_DevOperateRecord> TMTN_DevOperateRecord { get; set; }
        public DbSet<TMTN_DevOps> TMTN_DevOps { get; set; }
        public DbSet<TMTN_DevOpsContent> TMTN_DevOpsContent { get; set; }
        public DbSet<TMTN_DevOpsRecord> TMTN_DevOpsRecord { get; set; }
        public DbSet<TMTN_DevOpsRecordApp> TMTN_DevOpsRecordApp { get; set; }
        public DbSet<TMTN_PushMsgResult> TMTN_PushMsgResult { get; set; }
        public DbSet<TMTN_PushMsgTo> TMTN_PushMsgTo { get; set; }
        public DbSet<TMTN_RepairOrder> TMTN_RepairOrder { get; set; }
        public DbSet<TMTN_RepairOrderItem> TMTN_RepairOrderItem { get; set; }
        public DbSet<TMTN_RepairOrderItemApp> TMTN_RepairOrderItemApp { get; set; }
        public DbSet<TMTN_SpotDevOpsContent> TMTN_SpotDevOpsContent { get; set; }
        public DbSet<TPNT_Area> TPNT_Area { get; set; }
        public DbSet<TPNT_Store> TPNT_Store { get; set; }
        public DbSet<TPNT_StoreOrg> TPNT_StoreOrg { get; set; }
        public DbSet<TPNT_Type> TPNT_Type { get; set; }
        public DbSet<TPRD_Log> TPRD_Log { get; set; }
        public DbSet<TPRD_ProdSKU> TPRD_ProdSKU { get; set; }
        public DbSet<TPRD_Product> TPRD_Product { get; set; }
        public DbSet<TPRD_Type> TPRD_Type { get; set; }
        public DbSet<TSEC_Record> TSEC_Record { get; set; }
        public DbSet<TSYS_License> TSYS_License { get; set; }
        public DbSet<TSYS_LicenseLargeScreenTemplate> TSYS_LicenseLargeScreenTemplate { get; set; }
        public DbSet<TSYS_LicenseType> TSYS_LicenseType { get; set; }
        public DbSet<TSYS_LicenseTypePriv> TSYS_LicenseTypePriv { get; set; }
        public DbSet<TSYS_Login> TSYS_Login { get; set; }
        public DbSet<TSYS_Message> TSYS_Message { get; set; }
        public DbSet<TSYS_MessageFile> TSYS_MessageFile { get; set; }
        public DbSet<TSYS_Org> TSYS_Org { get; set; }
        public DbSet<TSYS_Post> TSYS_Post { get; set; }
        public DbSet<TSYS_Priv> TSYS_Priv { get; set; }
        public DbSet<TSYS_Role> TSYS_Role { get; set; }
        public DbSet<TSYS_RoleHand> TSYS_RoleHand { get; set; }
        public DbSet<TSYS_RolePriv> TSYS_RolePriv { get; set; }
        public DbSet<TSYS_User> TSYS_User { get; set; }
        public DbSet<TSYS_UserPost> TSYS_UserPost { get; set; }
        public DbSet<TSYS_UserRole> TSYS_UserRole { get; set; }
        public DbSet<TSYS_Version> TSYS_Version { get; set; }
        public DbSet<TVMC_Camera> TVMC_Camera { get; set; }
        public DbSet<TVMC_CameraMigrate> TVMC_CameraMigrate { get; set; }
        public DbSet<TVMC_CameraTemplate> TVMC_CameraTemplate { get; set; }
        public DbSet<TVMC_DevCamera> TVMC_DevCamera { get; set; }
        /// <summary>
        /// The four Tmtn-named plan sets all use string C_ID keys, which matches the string id type
        /// of IDevOpsPlanRepository, IDevOpsPlanDeviceRepository, IDevOpsPlanPersonRepository and
        /// IDevOpsPlanDeviceContentRepository.
        /// </summary>
        public DbSet<TmtnDevOpsPlanPerson> TmtnDevOpsPlanPerson { get; set; }
        public DbSet<TmtnDevOpsPlanDevice> TmtnDevOpsPlanDevice { get; set; }
        public DbSet<TmtnDevOpsPlanContent> TmtnDevOpsPlanContent { get; set; }
        public DbSet<TmtnDevOpsPlan> TmtnDevOpsPlan { get; set; }
        /// <summary>
        /// TasksQz is reached through ITasksQzRepository, which declares Guid as its id type, so
        /// the entity's key must stay a Guid.
        /// </summary>
        public DbSet<TasksQz> TasksQz { get; set; }
        public DbSet<TaicAiboxTemplate> TaicAiboxTemplate { get; set; }
        public DbSet<TaicAiboxMigrate> TaicAiboxMigrate { get; set; }
        public DbSet<TaicAibox> TaicAibox { get; set; }
    }
}
