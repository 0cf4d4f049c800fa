/*
 * Builds a two-level tree for choosing device templates. The parents are the active DEV_TYPE code
 * details, and under each one are the device templates whose category matches it. The tree is
 * fully built synchronously through LINQ queries on the context.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TdevDeviceTemplateRepository : RepositoryBase<TDEV_DeviceTemplate, Guid>, ITdevDeviceTemplateRepository
    {
        public TdevDeviceTemplateRepository(InspectionDbContext DbContext) : base(DbContext)
        {

        }
        public async Task<IEnumerable<TdevDeviceTemplateTree>> GetDeviceTemplateTreeAsync()
        {
            // Only code details with status "1" become parents, so inactive device types and their
            // templates are left out.
            var codeDetail = DbContext.TBDM_CodeDetail.Where(x => x.C_MainCode == "DEV_TYPE"&&x.C_Status=="1").ToList();
            var treeList = new List<TdevDeviceTemplateTree>();
            foreach (var item in codeDetail)
            {
                var deviceTemplateTree = new TdevDeviceTemplateTree();
                deviceTemplateTree.C_MainCode = "DEV_TYPE";
                deviceTemplateTree.C_ID = item.C_Code;
                deviceTemplateTree.C_Status = item.C_Status;
                deviceTemplateTree.C_Value = item.C_Value;
                deviceTemplateTree.C_IsSys = item.C_IsSys;
                deviceTemplateTree.C_Name = item.C_Name;
                deviceTemplateTree.C_Remark = item.C_Remark;
                // Templates are matched on the code's C_Value, not on C_Code. This runs one query
                // per device type.
                deviceTemplateTree.Children = DbContext.TDEV_DeviceTemplate.Where(i=>i.C_Category==item.C_Value).ToList();
                treeList.Add(deviceTemplateTree);

            }
            // The list is already complete at this point, and Task.Run only returns it on a
            // thread-pool task.
            return await Task.Run(() => treeList);
        }
    }
}
