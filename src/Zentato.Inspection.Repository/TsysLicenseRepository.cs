/*
 * Serves license records through the shared base repository, and adds lookups and writes for
 * license types plus two reads of the privileges a license type grants. The type writes only stage
 * the entity on the shared DbContext, so a later save on that context is needed before they reach
 * the database. The tree read first pulls the granted, active privileges, then loads the full
 * privilege table. It walks that table four levels deep by hand and passes the granted remainder
 * below the fourth level to a recursive helper. Both privilege reads finish their work before
 * returning an already-completed task.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TsysLicenseRepository : RepositoryBase<TSYS_License, Guid>, ITsysLicenseRepository
    {
        public TsysLicenseRepository(InspectionDbContext dbContext): base(dbContext)
        {
        }

        /// <summary>
        /// Only types whose C_Status is the string "1" are returned, with the highest I_Sort first.
        /// An empty list comes back when none match.
        /// </summary>
        public IList<TSYS_LicenseType> GetALLLicenseType()
        {
            return this.DbContext.Set<TSYS_LicenseType>().Where(i => i.C_Status == "1").OrderByDescending(t => t.I_Sort).ToList();
        }

        /// <summary>
        /// Returns the first type whose C_Code matches, or null when none does. With duplicate
        /// codes, which one comes first is not fixed, because no ordering is applied.
        /// </summary>
        public TSYS_LicenseType GetLicenseTypeByCode(string code)
        {
            return this.DbContext.Set<TSYS_LicenseType>().Where(i => i.C_Code == code).FirstOrDefault();
        }

        /// <summary>
        /// Only tracks the entity as Added on the shared context; nothing is written until that
        /// context is saved.
        /// </summary>
        public async Task CreateLicenseTypeAsync(TSYS_LicenseType entity)
        {
            await this.DbContext.Set<TSYS_LicenseType>().AddAsync(entity);
        }

        public void UpdateLicenseType(TSYS_LicenseType entity)
        {
            // Marks the entity as Modified on the shared context, again without saving.
            this.DbContext.Set<TSYS_LicenseType>().Update(entity);
        }


        public Task<IEnumerable<LicenseTypePrivViewModel>> GetLicensePrivsByTypeIdAsync(string typeId)
        {
            // The parameter name "typeId" pairs with @typeId in the SQL, so the code value is
            // passed as a parameter rather than spliced into the SQL text.
            MySqlConnector.MySqlParameter[] paras =
            {
                new MySqlConnector.MySqlParameter("typeId",typeId),
            };
            var selectSql = "SELECT * FROM TSYS_LicenseTypePriv where C_LicenseTypeCode = @typeId";
            var list = this.DbContext.Database.GetList<LicenseTypePrivViewModel>(selectSql, paras);
            // The query has already run on the calling thread; the result is only wrapped in a
            // completed task.
            return Task.FromResult(list);
        }

        public Task<TsysLicenseTypePrivViewModel> GetLicensePrivByType(string typeCode)
        {
            // Holds the privileges granted to the type, limited to active ones through the join on
            // TSYS_Priv. This list decides which nodes may appear in the tree.
            var selectPrivs = from a in this.DbContext.TSYS_LicenseTypePriv
                              join b in this.DbContext.TSYS_Priv
                                  on a.C_PrivilegeCode equals b.C_Code
                              where a.C_LicenseTypeCode == typeCode && b.C_Status == "1"
                              select new TSYS_Priv
                              {
                                  C_Code = b.C_Code,
                                  C_ParentCode = b.C_ParentCode,
                                  C_Module = b.C_Module,
                                  C_Type = b.C_Type,
                                  C_Name = b.C_Name,
                                  I_Sort = b.I_Sort,
                                  C_ImageUrl = b.C_ImageUrl,
                                  C_PageUrl = b.C_PageUrl,
                                  C_Remark = b.C_Remark,
                                  C_Status = b.C_Status
                              };
            var query = selectPrivs.ToList();
            List<LicenseTypePrivTree> tree = new List<LicenseTypePrivTree>();
            // The whole privilege table, with no status filter, supplies the shape of levels one
            // to four. An inactive node there can still appear when a granted descendant pulls it
            // in.
            var sourceList = this.DbContext.TSYS_Priv.ToList();
            // Roots are rows with a null parent. At each level a node is kept when it is itself
            // granted or when at least one of its children was kept, so the tree is pruned from
            // the bottom up.
            foreach (var item in sourceList.Where(m => m.C_ParentCode == null))
            {
                List<LicenseTypePrivTree> children1 = new List<LicenseTypePrivTree>();
                foreach (var item2 in sourceList.Where(m => m.C_ParentCode == item.C_Code))
                {
                    List<LicenseTypePrivTree> children2 = new List<LicenseTypePrivTree>();

                    foreach (var item3 in sourceList.Where(m => m.C_ParentCode == item2.C_Code))
                    {
                        List<LicenseTypePrivTree> children3 = new List<LicenseTypePrivTree>();

                        foreach (var item4 in sourceList.Where(m => m.C_ParentCode == item3.C_Code))
                        {
                            List<LicenseTypePrivTree> children4 = new List<LicenseTypePrivTree>();

                            // Below the fourth level only granted entries are searched. Null
                            // parents are removed first because the helper calls Equals on
                            // C_ParentCode. A granted node here is reached only through a chain of
                            // granted parents. Example: take root R, then A, B, C, then D with
                            // parent C, and only D granted. The helper returns [D], so C is kept
                            // with Open true, and B, A and R follow because each has one kept
                            // child.
                            var children5 = LicenseRoleTypePriv(query.Where(m => m.C_ParentCode != null).ToList(), new List<LicenseTypePrivTree>(), item4.C_Code);
                            // The join against query, filtered to this node's code, is true
                            // exactly when that code is among the granted codes.
                            if (children5.Count > 0 || (from p in sourceList
                                                        join pp in query on
                                                        p.C_Code equals pp.C_Code
                                                        where p.C_Code == item4.C_Code
                                                        select pp.C_Code).Any())
                            {
                                children4.Add(new LicenseTypePrivTree
                                {
                                    C_Code = item4.C_Code,
                                    C_Name = item4.C_Name,
                                    C_ParentCode = item4.C_ParentCode,
                                    C_Type = item4.C_Type,
                                    I_Sort = item4.I_Sort,
                                    C_Remark = item4.C_Remark,
                                    C_ImageUrl = item4.C_ImageUrl,
                                    C_PageUrl = item4.C_PageUrl,
                                    C_Module = item4.C_Module,
                                    Open = children5.Count > 0,
                                    Children = children5.Count == 0 ? null : children5
                                });
                            }
                            children3.AddRange(children4);
                        }

                        List<LicenseTypePrivTree> children33 = new List<LicenseTypePrivTree>();
                        // If only B were granted in the example, C has no kept child and is not
                        // granted itself. So children3 stays empty and B is kept as a leaf with
                        // Open false.
                        if (children3.Count > 0 || (from p in sourceList
                                                    join pp in query on
                                                    p.C_Code equals pp.C_Code
                                                    where p.C_Code == item3.C_Code
                                                    select pp.C_Code).Any())
                        {
                            children33.Add(new LicenseTypePrivTree
                            {
                                C_Code = item3.C_Code,
                                C_Name = item3.C_Name,
                                C_ParentCode = item3.C_ParentCode,
                                C_Type = item3.C_Type,
                                I_Sort = item3.I_Sort,
                                C_Remark = item3.C_Remark,
                                C_ImageUrl = item3.C_ImageUrl,
                                C_PageUrl = item3.C_PageUrl,
                                C_Module = item3.C_Module,
                                Open = children3.Count > 0,
                                Children = children3.Count == 0 ? null : children3
                            });
                        }
                        children2.AddRange(children33);
                    }

                    List<LicenseTypePrivTree> children22 = new List<LicenseTypePrivTree>();
                    if (children2.Count > 0 || (from p in sourceList
                                                join pp in query on
                                                p.C_Code equals pp.C_Code
                                                where p.C_Code == item2.C_Code
                                                select pp.C_Code).Any())
                        children22.Add(new LicenseTypePrivTree
                        {
                            C_Code = item2.C_Code,
                            C_Name = item2.C_Name,
                            C_ParentCode = item2.C_ParentCode,
                            C_Type = item2.C_Type,
                            I_Sort = item2.I_Sort,
                            C_Remark = item2.C_Remark,
                            C_ImageUrl = item2.C_ImageUrl,
                            C_PageUrl = item2.C_PageUrl,
                            C_Module = item2.C_Module,
                            Open = children2.Count > 0,
                            Children = children2.Count == 0 ? null : children2
                        });

                    children1.AddRange(children22);
                }
                // A root that is not granted and has nothing granted beneath it is left out, so a
                // type code with no grants yields an empty tree.
                if (children1.Count>0|| (from p in sourceList
                                        join pp in query on
                                        p.C_Code equals pp.C_Code
                                        where p.C_Code == item.C_Code
                                        select pp.C_Code).Any())
                    tree.Add(new LicenseTypePrivTree
                    {
                        C_Code = item.C_Code,
                        C_Name = item.C_Name,
                        C_ParentCode = item.C_ParentCode,
                        C_Type = item.C_Type,
                        I_Sort=item.I_Sort,
                        C_Remark = item.C_Remark,
                        C_ImageUrl = item.C_ImageUrl,
                        C_PageUrl = item.C_PageUrl,
                        C_Module = item.C_Module,
                        Open = children1.Count>0,
                        Children = children1.Count == 0 ? null : children1
                    });
            }
            // Roots stay in the order the table was read; no sorting by I_Sort is applied at any
            // level.
            var subTreeModelTest = new TsysLicenseTypePrivViewModel
            {
                LicenseTypeCode = typeCode,
                LicenseTypePrivS = tree
            };

            var task = Task.FromResult(subTreeModelTest);
            return task;
        }

        /// <summary>
        /// Builds the subtree below guid from sourceList alone, recursing on each match. Codes must
        /// not form a parent cycle, or the recursion never ends. The list argument is filled and
        /// returned, so callers pass a new list.
        /// </summary>
        private List<LicenseTypePrivTree> LicenseRoleTypePriv(List<TSYS_Priv> sourceList, List<LicenseTypePrivTree> list, string guid)
        {
            foreach (var item in sourceList.Where(m => m.C_ParentCode.Equals(guid)))
            {
                List<LicenseTypePrivTree> children = LicenseRoleTypePriv(sourceList, new List<LicenseTypePrivTree>(), item.C_Code);
                list.Add(new LicenseTypePrivTree
                {
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    I_Sort=item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_ImageUrl = item.C_ImageUrl,
                    C_PageUrl = item.C_PageUrl,
                    C_Module = item.C_Module,
                    Open = children.Count > 0,
                    Children = children.Count > 0 ? children : null
                });
            }
            return list;
        }

        /// <summary>
        /// Performs the same walk as LicenseRoleTypePriv over whatever list it is given. Every
        /// entry needs a non-null C_ParentCode, since Equals is called on it.
        /// </summary>
        private List<LicenseTypePrivTree> RecursionRoleTypePriv(List<TSYS_Priv> sourceList, List<LicenseTypePrivTree> list, string guid)
        {
            foreach (var item in sourceList.Where(m => m.C_ParentCode.Equals(guid)))
            {
                List<LicenseTypePrivTree> children = RecursionRoleTypePriv(sourceList, new List<LicenseTypePrivTree>(), item.C_Code);
                list.Add(new LicenseTypePrivTree
                {
                    C_Code = item.C_Code,
                    C_Name = item.C_Name,
                    C_ParentCode = item.C_ParentCode,
                    C_Type = item.C_Type,
                    I_Sort=item.I_Sort,
                    C_Remark = item.C_Remark,
                    C_ImageUrl = item.C_ImageUrl,
                    C_PageUrl = item.C_PageUrl,
                    C_Module = item.C_Module,
                    Open = children.Count > 0,
                    Children = children.Count > 0 ? children : null
                });
            }

            return list;
        }
    }
}
