/*
 * Reads permission rows from TSYS_Priv and arranges them into nested trees. GetAllPrivList runs
 * one raw SQL query that joins TBDM_CodeDetail twice to add module and type names, with optional
 * parent, name and status filters. GetPrivTree loads all permissions of a status in one call and
 * links them in memory through the recursive GetChildLevel, ordering siblings by I_Sort.
 * GetChildren fills the same tree shape by issuing one query per node.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository.SYS.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository.SYS
{
    public class TsysPrivRepository : RepositoryBase<TSYS_Priv, string>, ITsysPrivRepository
    {
        public TsysPrivRepository(InspectionDbContext dbContext) : base(dbContext)
        {

        }

        /// <summary>
        /// Returns the first permission with this code, or null when none matches.
        /// </summary>
        public TSYS_Priv GetPrivEntity(string code)
        {
            return this.DbContext.Set<TSYS_Priv>().Where(i => i.C_Code == code).FirstOrDefault();
        }

        /// <summary>
        /// 根据权限码查询权限列表
        /// </summary>
        public List<TsysPrivTreeModel> GetAllPrivList(string ParentCode, string name, string status)
        {
            // The name is wrapped in % so the LIKE clause matches it anywhere in C_Name.
            MySqlParameter[] parameters = {
                new MySqlParameter("ParentCode",ParentCode),
                new MySqlParameter("name","%"+name+"%"),
                new MySqlParameter("status",status)
            };

            // "WHERE 1=1" lets every optional filter below begin with "and".
            string sql = @" select P.*,M.C_Name as C_ModuleName,T.C_Name as C_TypeName from TSYS_Priv P 
LEFT JOIN TBDM_CodeDetail M on (P.C_Module=M.C_Code)
LEFT JOIN TBDM_CodeDetail T on (P.C_Type=T.C_Code)  WHERE 1=1";

            if (!string.IsNullOrEmpty(ParentCode))
            {
                // The literal text "null" selects root permissions, whose parent code is null or
                // empty.
                if (ParentCode == "null")
                {
                    sql += "  and (P.C_ParentCode is null or P.C_ParentCode='') ";
                }
                else
                {
                    sql += "  and P.C_ParentCode=@ParentCode ";
                }
            }

            if (!string.IsNullOrEmpty(name))
            {
                sql += " and P.C_Name like @name ";
            }

            if (!string.IsNullOrEmpty(status))
            {
                sql += " and P.C_Status =@status ";
            }


            return this.DbContext.Database.GetList<TsysPrivTreeModel>(sql, parameters).ToList();
        }


        /// <summary>
        /// 获取权限树
        /// </summary>
        public async Task<List<TsysPrivTreeModel>> GetPrivTree(TsysPrivSearch model)
        {
            List<TsysPrivTreeModel> treeList = new List<TsysPrivTreeModel>();
            if (model == null)
            {
                model = new TsysPrivSearch();
            }

            // Empty parent and name skip those filters, so this loads every permission with the
            // given status.
            var treeModels = GetAllPrivList("", "", model.C_Status);

            // A null first element is treated as no data.
            if (treeModels.First() == null)
            {
                treeModels = null;
            }

            if (treeModels != null && treeModels.Count > 0)
            {
                // Roots are the entries with a null or empty parent code, taken in I_Sort order.
                foreach (var item in treeModels.Where(m => string.IsNullOrEmpty(m.C_ParentCode)).OrderBy(m => m.I_Sort))
                {
                    var childrenList = GetChildLevel(treeModels, new List<TsysPrivTreeModel>(), item.C_Code);
                    if (childrenList != null && childrenList.Count > 0)
                    {
                        // A node with children is marked open; a leaf gets Children set to null
                        // rather than an empty list.
                        item.Open = true;
                        item.Children = childrenList;
                    }
                    else
                    {
                        item.Open = false;
                        item.Children = null;
                    }

                    treeList.Add(item);

                }
            }

            if (treeList.Count > 0)
            {
                return await Task.Run(() => treeList);
            }

            // With no root found, the flat list, or null, is returned instead of a tree.
            return await Task.Run(() => treeModels);
        }


        /// <summary>
        /// Collects the entries whose parent is code, in I_Sort order, and recursively gives each
        /// its own subtree, so one loaded list yields every level.
        /// </summary>
        private List<TsysPrivTreeModel> GetChildLevel(List<TsysPrivTreeModel> model, List<TsysPrivTreeModel> list, string code)
        {
            foreach (var item in model.Where(m => m.C_ParentCode == code).OrderBy(m => m.I_Sort))
            {
                var childrenList = GetChildLevel(model, new List<TsysPrivTreeModel>(), item.C_Code);
                if (childrenList != null && childrenList.Count > 0)
                {
                    item.Open = true;
                    item.Children = childrenList;
                }
                else
                {
                    item.Open = false;
                    item.Children = null;
                }
                list.Add(item);
            }

            return list;
        }


        /// <summary>
        /// Queries the children of each node, replaces its Children with them, and recurses into
        /// them depth-first; the same list is returned. Unlike GetChildLevel it never sets Open and
        /// leaves Children as they were when none are found.
        /// </summary>
        public List<TsysPrivTreeModel> GetChildren(TsysPrivSearch model, List<TsysPrivTreeModel> list)
        {
            foreach (var item in list)
            {
                var childrenList = GetAllPrivList(item.C_Code, "", model.C_Status);
                // A result whose first element is null counts as no children.
                if (childrenList != null && childrenList.Count > 0 && childrenList.FirstOrDefault() != null)
                {
                    item.Children = childrenList;

                    GetChildren(model, childrenList);
                }
            }

            return list;

        }



    }
}
