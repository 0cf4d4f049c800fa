/*
 * Provides raw-SQL lookups and updates over TDEV_DevStore device records through the context's
 * MySQL connection. One query resolves a scanned code to a device with its template fields and
 * spot. Another finds an active user holding a named role in an organisation linked to a device's
 * store, and a third sets a device's status. The listing and status-count methods build their
 * WHERE clauses from the same search model and licence rules, so a filter change in one usually
 * needs mirroring in the other to keep counts consistent with the list. Each method returns its
 * result through Task.FromResult rather than awaiting the database.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TdevDevStoreRepository : RepositoryBase<TDEV_DevStore, string>, ITdevDevStoreRepository
    {
        public TdevDevStoreRepository(InspectionDbContext DbContext)
            : base(DbContext)
        {
        }

        /// <summary>
        /// The code is matched three ways: as the device ID in any store, as the device number code
        /// within storeCode, or as a spot QR code within storeCode. FirstOrDefault keeps only the
        /// first row. With no ORDER BY, a device linked to several spots yields whichever spot row
        /// comes first, and no match gives null.
        /// </summary>
        public Task<TdevDevStoreDetailViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode)
        {
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("qRCode", qRCode),
                new MySqlParameter("storeCode",storeCode)
            };
            // Because these are inner joins, a device with no template or no spot link is never
            // found, even when looked up by its own ID.
            string sql = @"SELECT A.C_ID,A.C_GPS, B.*,A.C_Name AS DevStoreName,A.C_NumberCode AS DevStoreNumberCode,A.C_Remark AS  DevStoreRemark,A.C_Status AS DevStoreStatus,A.C_Url AS DevStoreUrl,D.C_Code AS SpotID
From TDEV_DevStore A
INNER JOIN TDEV_DeviceTemplate B ON B.C_ID = A.C_DevTempCode
INNER JOIN TDEV_DevSpot C ON C.C_DevStoreCode = A.C_ID
INNER JOIN TISP_Spot D ON D.C_Code = C.C_SpotCode
WHERE (A.C_ID = @qRCode) OR (A.C_NumberCode = @qRCode AND D.C_StoreCode = @storeCode) OR (D.C_QRCode = @qRCode AND D.C_StoreCode = @storeCode)
";
            var result = DbContext.Database.SqlQuery<TdevDevStoreDetailViewModel>(sql, parameters).FirstOrDefault();
            return Task.FromResult(result);
        }

        /// <summary>
        /// The lookup walks from the device to its store, from the store to its organisations, and
        /// then to those organisations' users and their roles. Only a user with status '1' whose
        /// role is named roleName and also has status '1' qualifies. The first such user is
        /// returned, or null if there is none.
        /// </summary>
        public Task<TsysUserViewModel> GetUserByDevStoreIdAndRoleNameAsync(string devStoreId, string roleName)
        {
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("devStoreId", devStoreId),
                new MySqlParameter("roleName", roleName)
            };
            // Although the joins are LEFT, the WHERE conditions on E, D and B discard any row in
            // which those joins found nothing, so in effect they act as inner joins.
            string sql = @"SELECT B.* from TPNT_StoreOrg A
LEFT JOIN TSYS_User B ON A.C_OrgCode = B.C_OrgCode
LEFT JOIN TSYS_UserRole C ON C.C_UserCode = B.C_UserID
LEFT JOIN TSYS_Role D ON D.C_Code = C.C_RoleCode
LEFT JOIN TDEV_DevStore E ON E.C_StoreCode = A.C_StoreCode
WHERE E.C_ID = @devStoreId AND D.C_Name = @roleName AND B.C_Status = '1'  AND D.C_Status = '1'
";
            var result = DbContext.Database.SqlQuery<TsysUserViewModel>(sql, parameters).FirstOrDefault();
            return Task.FromResult(result);
        }

        /// <summary>
        /// The status string is written as given, with no check on its value here. The returned
        /// count comes from ExecuteSqlNoQuery.
        /// </summary>
        public Task<int> UpdateDevStoreStatus(string devId, string status)
        {
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("devId", devId),
                new MySqlParameter("status", status)
            };
            string strsql = @"UPDATE TDEV_DevStore SET C_Status=@status where C_ID=@devId ";
            var count = DbContext.Database.ExecuteSqlNoQuery(strsql, parameters);
            return Task.FromResult(count);
        }

        /// <summary>
        ///  根据条件查询所有设备
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TdevDevStoreSearchModel searchModel, string userLicenseTypeCode, string ApiUserId)
        {
            // Name and user-config values are wrapped in % for LIKE matching. For example, a null
            // ApiUserId gives the pattern "%%", which matches any non-null C_UserConfig.
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("Status", searchModel.C_Status),
                new MySqlParameter("DevTempCode",searchModel.C_DevTempCode),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                new MySqlParameter("id", searchModel.C_ID),
                new MySqlParameter("name", "%"+searchModel.C_Name+"%"),
                new MySqlParameter("OrgCode",searchModel.C_OrgCode),
                new MySqlParameter("userConfig", "%"+ApiUserId+"%"),
            };
            StringBuilder sb = new StringBuilder();
            // The store join B is used only for the final sort on store order, and the template
            // joins only supply display names for each template code.
            sb.Append(" select  A.*,dd.C_Name as c_DevTempName,ops.C_Name as C_OpsTempName,\r\n rep.C_Name as C_RepairTempName,\r\n run.C_Name as C_RunTempName,\r\n plan.C_Name as C_PlanTempName\r\n from TDEV_DevStore A \r\n LEFT JOIN TPNT_Store B on (A.C_StoreCode=B.C_Code)  \r\n LEFT JOIN TDEV_DeviceTemplate dd on (A.C_DevTempCode=dd.C_ID)\r\n LEFT JOIN TDEV_MaintenanceTemplate ops on (A.C_OpsTempCode=ops.C_ID)\r\n LEFT JOIN TDEV_MaintenanceTemplate rep on (A.C_RepairTempCode=rep.C_ID)\r\n LEFT JOIN TDEV_MaintenanceTemplate run on (A.C_RunTempCode=run.C_ID)\r\n LEFT JOIN TDEV_MaintenancePlan plan on (A.C_PlanTempCode=plan.C_ID)\r\n where 1=1");
            // When no status is given, devices with status '0' are hidden unless the search type
            // is "details".
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                sb.Append(" AND A.C_Status=@Status ");
            }
            else { if (searchModel.type != "details") sb.Append(" AND A.C_Status!='0' "); }
            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode))
            {
                sb.Append(" AND A.C_DevTempCode=@DevTempCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sb.Append(" AND A.C_StoreCode=@StoreCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                sb.Append(" AND A.C_ID=@id");
            }
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sb.Append(" AND A.C_Name like @name ");
            };
            // A null licence type skips this filter, the same as SYSTEM. Any other type keeps only
            // devices whose C_UserConfig contains ApiUserId as a substring, so a user ID of "12"
            // would also match a config holding "123".
            if (userLicenseTypeCode != null && userLicenseTypeCode != "SYSTEM")
            {
                sb.Append(" AND A.C_UserConfig like @userConfig ");
            }
           
            // The subquery reuses the aliases A and B in its own scope. It keeps stores mapped to
            // the given organisation whose own C_Status is not 0.
            if (!string.IsNullOrEmpty(searchModel.C_OrgCode))
            {
                sb.Append(" and A.C_StoreCode in (select A.C_StoreCode from TPNT_StoreOrg A LEFT JOIN TPNT_Store B on A.C_StoreCode=B.C_Code where A.C_OrgCode=@OrgCode and B.C_Status!=0) ");
            }
            // Rows are ordered by store sort order, then device sort order, then device name.
            sb.Append(" order by B.I_Sort,A.I_Sort,A.C_Name asc  ");
            var devStores = DbContext.Database.GetList<TdevDevStoreViewModel>(sb.ToString(), parameters);
            return Task.FromResult(devStores);
        }
        //  统计各种状态的数量
        public Task<IEnumerable<DevStoreStatusGroup>> GetDevStoreStatusCount(TdevDevStoreSearchModel searchModel, string userLicenseTypeCode, string ApiUserId)
        {
            // No id parameter is built, because these counts ignore searchModel.C_ID even though
            // the listing filters on it.
            MySqlParameter[] parameters = new[] {
                new MySqlParameter("Status", searchModel.C_Status),
                new MySqlParameter("DevTempCode",searchModel.C_DevTempCode),
                new MySqlParameter("StoreCode",searchModel.C_StoreCode),
                new MySqlParameter("name", "%"+searchModel.C_Name+"%"),
                 new MySqlParameter("OrgCode",searchModel.C_OrgCode),
                 new MySqlParameter("userConfig", "%"+ApiUserId+"%"),
            };
            StringBuilder sb = new StringBuilder();
            // Grouping by status yields one row per distinct C_Status, with cut holding the number
            // of devices that have it. A group of null statuses would show 0, because COUNT skips
            // nulls.
            sb.Append("select  A.C_Status as status,count(A.C_Status) as cut from TDEV_DevStore A LEFT JOIN TPNT_Store B on A.C_StoreCode=B.C_Code  where 1=1 ");
            // Unlike the listing, a supplied C_Status does not narrow these counts. Status '0' is
            // still dropped unless the search type is "details".
            if (searchModel.type != "details") sb.Append(" AND A.C_Status!='0' ");
            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode))
            {
                sb.Append(" AND A.C_DevTempCode=@DevTempCode ");
            }
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
                sb.Append(" AND A.C_StoreCode=@StoreCode ");
            }
  
            if (!string.IsNullOrEmpty(searchModel.C_Name))
            {
                sb.Append(" AND A.C_Name like @name ");
            };
            if (userLicenseTypeCode != null && userLicenseTypeCode != "SYSTEM")
            {
                sb.Append(" AND A.C_UserConfig like @userConfig ");
            }

            if (!string.IsNullOrEmpty(searchModel.C_OrgCode))
            {
                sb.Append(" and A.C_StoreCode in (select A.C_StoreCode from TPNT_StoreOrg A LEFT JOIN TPNT_Store B on A.C_StoreCode=B.C_Code where A.C_OrgCode=@OrgCode and B.C_Status!=0) ");
            }
            // There is no ORDER BY, so the order of the status groups is whatever the database
            // returns.
            sb.Append(" group by A.C_Status  ");
            var statusGroups = DbContext.Database.GetList<DevStoreStatusGroup>(sb.ToString(), parameters);
            return Task.FromResult(statusGroups);
        }
    }
}
