/*
 * Reads organization rows and turns them into nested trees, and also finds the highest K_ID. Each
 * tree method loads a flat TSYS_Org list, either every row or the rows of one license, and picks
 * the root rows. It then hands each root's code to RecursionOrganize, which attaches children by
 * matching C_ParentCode and orders every level by I_Sort. Rows are copied field by field into
 * TsysOrganizeTree. Open is set when a node has children, and Children is left null for leaves.
 */
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public class TsysOrganizeRepository : RepositoryBase<TSYS_Org, Guid>, ITsysOrganizeRepository
    {
        public TsysOrganizeRepository(InspectionDbContext dbContext) : base(dbContext)
        { }

        /// <summary>
        /// Returns the largest K_ID, or 0 for an empty table, because IFNULL replaces the NULL that
        /// MAX gives over no rows; the query therefore always yields one row, so Rows[0][0] exists.
        /// </summary>
        public int GetMaxKid()
        {
            DataTable dt = DbContext.Database.SqlQuery("SELECT IFNULL(MAX(K_ID),0) From TSYS_Org");
            return Convert.ToInt32(dt.Rows[0][0]);
        }
        /// <summary>
        /// A licenseTypeCode of "SYSTEM" loads every organization, and any other type loads only
        /// rows whose C_LicenseCode equals licenseCode; a null or empty type throws.
        /// </summary>
        public async Task<List<TsysOrganizeTree>> GetListTreeAsync(string licenseTypeCode, string licenseCode, Guid? orgCode, string status)
        {
            if (string.IsNullOrEmpty(licenseTypeCode))
                throw new Exception("没有许可证");
            IEnumerable<TSYS_Org> orgs;
            if (licenseTypeCode == "SYSTEM")
                orgs = GetAll();
            else
                orgs = await GetByConditionAsync(a => a.C_LicenseCode == licenseCode);

            List<TsysOrganizeTree> treeList = new List<TsysOrganizeTree>();
            List<TSYS_Org> list;
            // A non-null status keeps only rows with exactly that C_Status; children are looked up
            // in this filtered list, so a removed row also hides its whole subtree.
            if (status != null)
            {
                list = orgs.Where(i => i.C_Status == status).ToList();
            }
            else
            {
                list = orgs.ToList();
            }
            // With orgCode null or Guid.Empty, or a license code starting with "SYSTEM", every
            // parentless row becomes a root; otherwise the rows whose C_Code equals orgCode are
            // the roots, and only if their C_Status is "1". For example, orgCode set with status
            // "0" returns an empty list, because a root must pass both filters.
            if (Guid.Empty.Equals(orgCode) || orgCode == null||licenseCode.StartsWith("SYSTEM"))
            {
                foreach (var item in list.Where(m => (m.C_ParentCode == null)).OrderBy(m => m.I_Sort))
                {
                    var children = RecursionOrganize(list, new List<TsysOrganizeTree>(), item.C_Code);
                    // Open is true only when children were found, and a leaf gets Children = null
                    // rather than an empty list.
                    treeList.Add(new TsysOrganizeTree()
                    {
                        K_ID = item.K_ID,
                        C_LicenseCode = item.C_LicenseCode,
                        C_Code = item.C_Code,
                        C_Name = item.C_Name,
                        C_SName = item.C_SName,
                        C_LName = item.C_LName,
                        C_Level = item.C_Level,
                        C_ParentCode = item.C_ParentCode,
                        C_Type = item.C_Type,
                        C_Phone = item.C_Phone,
                        C_Linker = item.C_Linker,
                        C_GIS = item.C_GIS,
                        I_Sort = item.I_Sort,
                        C_Remark = item.C_Remark,
                        C_CreateBy = item.C_CreateBy,
                        D_CreateOn = item.D_CreateOn,
                        C_LastUpdatedBy = item.C_LastUpdatedBy,
                        D_LastUpdatedOn = item.D_LastUpdatedOn,
                        C_Status = item.C_Status,
                        Open = children.Count > 0,
                        Children = children.Count == 0 ? null : children
                    });
                }
            }
            else
            {
                foreach (var item in list.Where(m => m.C_Code.Equals(orgCode) && m.C_Status == "1").OrderBy(m => m.I_Sort))
                {
                    List<TsysOrganizeTree> children;
                    // Here orgCode equals item.C_Code, so the chosen node's descendants come from
                    // the same status-filtered list.
                    children = RecursionOrganize(list, new List<TsysOrganizeTree>(), orgCode);
                    treeList.Add(new TsysOrganizeTree()
                    {
                        K_ID = item.K_ID,
                        C_LicenseCode = item.C_LicenseCode,
                        C_Code = item.C_Code,
                        C_Name = item.C_Name,
                        C_SName = item.C_SName,
                        C_LName = item.C_LName,
                        C_Level = item.C_Level,
                        C_ParentCode = item.C_ParentCode,
                        C_Type = item.C_Type,
                        C_Phone = item.C_Phone,
                        C_Linker = item.C_Linker,
                        C_GIS = item.C_GIS,
                        I_Sort = item.I_Sort,
                        C_Remark = item.C_Remark,
                        C_CreateBy = item.C_CreateBy,
                        D_CreateOn = item.D_CreateOn,
                        C_LastUpdatedBy = item.C_LastUpdatedBy,
                        D_LastUpdatedOn = item.D_LastUpdatedOn,
                        C_Status = item.C_Status,
                        Open = children.Count > 0,
                        Children = children.Count == 0 ? null : children
                    });
                }
            }
            // The tree is already complete here; the task only hands it back.
            return await Task.Run(() => treeList);
        }

        /// <inheritdoc />
        public async Task<TsysOrg> GetOrgsByAsync(string licenseCode)
        {
            // Only the exact code "SYSTEM_001" loads all rows; any other non-empty code loads that
            // license's rows, a null or empty code throws, and no status filter applies.
            if (string.IsNullOrEmpty(licenseCode))
                throw new Exception("没有许可证");
            IEnumerable<TSYS_Org> orgs;
            if ("SYSTEM_001" == licenseCode)
                orgs = GetAll();
            else
                orgs = await GetByConditionAsync(a => a.C_LicenseCode == licenseCode);
            var list = orgs.ToList();

            TsysOrg tysOrg = new TsysOrg();

            // Roots are chosen by type, but descendants of any C_Type are attached, so a child of
            // another type appears under its parent, not in its own type's list.
            tysOrg.OwnerOrgList = await GetOrganizeByTypeAsync(list, "PARTY_TYPE_001");

            tysOrg.PlatformOrgList = await GetOrganizeByTypeAsync(list, "PARTY_TYPE_004");

            tysOrg.SuperviseOrgList = await GetOrganizeByTypeAsync(list, "PARTY_TYPE_002");
            tysOrg.SupplierOrgList = await GetOrganizeByTypeAsync(list, "PARTY_TYPE_003");
            return await Task.Run(() => tysOrg);
        }

        private async Task<List<TsysOrganizeTree>> GetOrganizeByTypeAsync(List<TSYS_Org> list, string type)
        {
            List<TsysOrganizeTree> treeList = new List<TsysOrganizeTree>();
            // A type with no parentless rows yields an empty list.
            foreach (var item in list.Where(m => (m.C_ParentCode == null && m.C_Type == type)).OrderBy(m => m.I_Sort))
            {
                var children = RecursionOrganize(list, new List<TsysOrganizeTree>(), item.C_Code);
                treeList.Add(new TsysOrganizeTree()
                {
                    K_ID = item.K_ID,
                    C_LicenseCode = item.C_LicenseCode,
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_SName = item.C_SName,
                    C_LName = item.C_LName,
                    C_Level = item.C_Level,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    C_Phone = item.C_Phone,
                    C_Linker = item.C_Linker,
                    C_GIS = item.C_GIS,
                    I_Sort = item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_CreateBy = item.C_CreateBy,
                    D_CreateOn = item.D_CreateOn,
                    C_LastUpdatedBy = item.C_LastUpdatedBy,
                    D_LastUpdatedOn = item.D_LastUpdatedOn,
                    C_Status = item.C_Status,
                    Open = children.Count > 0,
                    Children = children.Count == 0 ? null : children
                });
            }
            return await Task.Run(() => treeList);
        }

        /// <inheritdoc />
        public async Task<List<TsysOrganizeTree>> GetByOrganizeCodeAsync(Guid id)
        {
            // Loads every organization, whatever its license or status.
            var list = GetAll().ToList().OrderBy(m => m.I_Sort).ToList();
            List<TsysOrganizeTree> treeList = new List<TsysOrganizeTree>();
            // The result holds one tree rooted at the first row in I_Sort order whose C_Code
            // equals id, or is empty when no row matches.
            var item = list.Where(m => (m.C_Code.Equals(id))).FirstOrDefault();
            if (item != null)
            {
                var children = RecursionOrganize(list, new List<TsysOrganizeTree>(), item.C_Code);
                treeList.Add(new TsysOrganizeTree()
                {
                    K_ID = item.K_ID,
                    C_LicenseCode = item.C_LicenseCode,
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_SName = item.C_SName,
                    C_LName = item.C_LName,
                    C_Level = item.C_Level,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    C_Phone = item.C_Phone,
                    C_Linker = item.C_Linker,
                    C_GIS = item.C_GIS,
                    I_Sort = item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_CreateBy = item.C_CreateBy,
                    D_CreateOn = item.D_CreateOn,
                    C_LastUpdatedBy = item.C_LastUpdatedBy,
                    D_LastUpdatedOn = item.D_LastUpdatedOn,
                    C_Status = item.C_Status,
                    Open = children.Count > 0,
                    Children = children.Count == 0 ? null : children
                });
            }
            return await Task.Run(() => treeList);
        }

        /// <summary>
        /// Appends one node per row whose C_ParentCode equals guid, in I_Sort order, each with its
        /// own subtree built recursively; recursion stops only at rows without children, so parent
        /// links must not loop. Example: for A with children B (I_Sort 2) and C (I_Sort 1), where C
        /// has child D, the call for A returns [C{D}, B], with Children null on D and B.
        /// </summary>
        private List<TsysOrganizeTree> RecursionOrganize(List<TSYS_Org> sourceList, List<TsysOrganizeTree> list, Guid? guid)
        {
            foreach (var item in sourceList.Where(m => m.C_ParentCode.Equals(guid)).OrderBy(m => m.I_Sort))
            {
                var children = RecursionOrganize(sourceList, new List<TsysOrganizeTree>(), item.C_Code);
                list.Add(new TsysOrganizeTree()
                {
                    K_ID = item.K_ID,
                    C_LicenseCode = item.C_LicenseCode,
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_SName = item.C_SName,
                    C_LName = item.C_LName,
                    C_Level = item.C_Level,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    C_Phone = item.C_Phone,
                    C_Linker = item.C_Linker,
                    C_GIS = item.C_GIS,
                    I_Sort = item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_CreateBy = item.C_CreateBy,
                    D_CreateOn = item.D_CreateOn,
                    C_LastUpdatedBy = item.C_LastUpdatedBy,
                    D_LastUpdatedOn = item.D_LastUpdatedOn,
                    C_Status = item.C_Status,
                    Open = children.Count > 0,
                    Children = children.Count > 0 ? children : null
                });
            }
            // The list passed in is returned with the nodes appended; every caller passes a fresh
            // list.
            return list;
        }
    }
}
