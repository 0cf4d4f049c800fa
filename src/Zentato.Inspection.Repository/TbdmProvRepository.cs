/*
 * Builds a three-level province, city and area tree in memory. All provinces, cities and areas are
 * loaded in three queries, then cities are nested under provinces by C_ProvCode, and areas under
 * cities by C_CityCode. The result is wrapped in a Task only after the tree is built.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 省、市、区Repository
    /// </summary>
    public class TbdmProvRepository : RepositoryBase<TBDM_Prov, Guid>, ITbdmProvRepository
    {
        public TbdmProvRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }

        /// <summary>
        /// 获取省、市、区树
        /// </summary>
        /// <returns></returns>
        public async Task<List<TbdmProvViewModel>> GetProvListTreeAsync()
        {
            // Loading cities and areas once up front keeps the query count at three however many
            // provinces there are, at the cost of holding every row in memory.
            var cities = DbContext.TBDM_City.ToList();
            var areas = DbContext.TBDM_Area.ToList();
            // ToList before Select switches to in-memory LINQ, so the nested filters run against
            // the loaded lists. Area nodes set no Children, which marks the leaf level. Example: a
            // province with two matching cities, one of which has three areas, yields a node with
            // two children, the first holding three leaves.
            var treeList = DbContext.TBDM_Prov.ToList().Select(p => new TbdmProvViewModel
            {
                C_Code = p.C_Code,
                C_Name = p.C_Name,
                Children = cities.Where(c => c.C_ProvCode == p.C_Code).Select(c => new TbdmProvViewModel
                {
                    C_Code = c.C_Code,
                    C_Name = c.C_Name,
                    Children = areas.Where(a => a.C_CityCode == c.C_Code).Select(a => new TbdmProvViewModel
                    {
                        C_Code = a.C_Code,
                        C_Name = a.C_Name
                    }).ToList()
                }).ToList()
            }).ToList();
            // Task.Run only returns the finished list; no further work happens on the pool thread.
            return await Task.Run(() => treeList);
        }
    }
}
