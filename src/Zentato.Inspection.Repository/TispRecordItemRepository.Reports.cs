/*
 * Builds store inspection reports for a date range by running raw MySQL queries through
 * DbContext.Database and shaping the rows into report view models. Each public method binds its
 * start, end and storeCode arguments as named MySqlParameters rather than concatenating them into
 * the SQL. The fire-facility and hidden-danger reports start from the active content groups of one
 * I_Type (3 or 2) and left-join record items whose status is '2' or '3', so a group with no
 * findings still yields a row with a null status. The fire-inspection report pivots fixed item
 * names inside SQL and groups by half-day, and the work-order report groups type-5 content groups
 * by patrol item and hands each group's content IDs to GetContentRecord.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Common;
using MySqlConnector;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository
{
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem, Guid>, ITispRecordItemRepository
    {
        /// <summary>
        /// Returns the type-3 content groups of the store, grouped by patrol item and then by group
        /// ID, with a status label and merged finding text per group; an empty list comes back when
        /// the query returns nothing.
        /// </summary>
        public Task<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>> GetFireFightingFacilitiesAsync(DateTime start, DateTime end,string storeCode)
        {
            var param = new MySqlParameter[]
            {
                new MySqlParameter("start",start),
                new MySqlParameter("end",end),
                new MySqlParameter("storeCode",storeCode)
            };

            // The outer part lists every content of each active type-3 group for the store; the
            // subquery M adds only record items with status '2' or '3' created in [start, end] at
            // active spots of the same store, so contents without such items keep null M columns.
            string sql = @"SELECT A.G_ID,A.C_PatrolItem,A.C_Name, M.C_Status ,M.C_Number ,M.SpotName,H.C_Name AS C_InspectionContent,H.C_Remark
FROM TISP_ContentGroup A 
LEFT JOIN TISP_ContentGroupItem B ON B.G_ContentGroupCode = A.G_ID
LEFT JOIN TISP_Content H ON H.C_ID = B.G_ContentCode
LEFT JOIN
(
SELECT B.C_ID,A.C_Status,E.C_Number ,E.C_Name AS SpotName
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode
WHERE (A.C_Status = '2' OR A.C_Status = '3') AND E.C_Status = '1' AND E.C_StoreCode =@storeCode  AND (A.D_CreateOn BETWEEN  @start and @end )
)M
ON M.C_ID = H.C_ID
WHERE A.C_Status = '1' AND A.I_Type = 3 AND A.C_StoreCode = @storeCode ";


            var data = DbContext.Database.GetList2<FireFightingFacilitiesWeekRecordDto>(sql, param);
            // Both a null result and a first element of null are treated as no data and give an
            // empty list.
            if (data==null || data.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>>(new List<FireFightingFacilitiesWeekRecordViewModel>());
            }
            else
            {
                // Two-level grouping: by C_PatrolItem, then by G_ID inside it, so one patrol item
                // holds one FireFightingFacilitiesItem per content group. The LINQ is deferred, so
                // the grouping and MergeExcResult run each time the caller enumerates the result.
                var resultData = data.GroupBy(b => b.C_PatrolItem).Select(g => new FireFightingFacilitiesWeekRecordViewModel
                {
                    C_PatrolItem = g.First().C_PatrolItem,
                    FireFightingFacilitiesItem = g.GroupBy(d => d.G_ID).Select(f => new FireFightingFacilitiesItem {
                        G_ID = f.First().G_ID,
                        //任何一个未处理的项则为异常的项
                        CheckSituation= f.Any(i => i.C_Status == "3")? "异常" : "正常",
                        C_Name = f.First().C_Name,
                        C_PatrolItem = f.First().C_PatrolItem,
                        Result= MergeExcResult(f.Where(c=>c.C_Status == "3" || c.C_Status == "2"))
                    })
                });
                return Task.FromResult(resultData);
            }
        }


        /// <summary>
        /// Concatenates one line per row with status "3" or "2", in input order; other statuses add
        /// nothing, so a group with no findings gives an empty string. Example: C_Number "A1",
        /// C_Name "X", content "Y", remark "Z", status "3" gives "A1:XYZ,未处理; \r\n".
        /// </summary>
        private string MergeExcResult(IEnumerable<FireFightingFacilitiesWeekRecordDto> abnormalRecords)
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var i in abnormalRecords)
            {
                if (i.C_Status=="3")
                {
                    strBuilder.Append(i.C_Number);
                    strBuilder.Append(":");
                    strBuilder.Append(i.C_Name);
                    strBuilder.Append(i.C_InspectionContent);
                    strBuilder.Append(i.C_Remark);
                    strBuilder.Append(",未处理");
                    strBuilder.Append("; \r\n");
                }
                // Same layout as the status "3" branch; only the suffix differs, ",已处理" instead of
                // ",未处理".
                if (i.C_Status == "2")
                {
                    strBuilder.Append(i.C_Number);
                    strBuilder.Append(":");
                    strBuilder.Append(i.C_Name);
                    strBuilder.Append(i.C_InspectionContent);
                    strBuilder.Append(i.C_Remark);
                    strBuilder.Append(",已处理");
                    strBuilder.Append("; \r\n");
                }
            }
            return strBuilder.ToString();
        }

        public Task<IEnumerable<FireInspectionRecordViewModel>> GetFireInspectionRecordAsync(DateTime start, DateTime end, string storeCode)
        {
            var param = new MySqlParameter[]
            {
                new MySqlParameter("start",start),
                new MySqlParameter("end",end),
                new MySqlParameter("storeCode",storeCode)
            };

            // The innermost query joins type-4 groups to their spots, records and record items in
            // range; because its WHERE tests G.D_CreateOn, rows without a record item in range are
            // dropped. TableA tags each row with sx, the date plus a lowercased AM/PM marker, and
            // copies C_Name and C_Status into the column pair for that fixed item name, leaving
            // the other pairs null. TableA groups by half-day and name, and TableB groups by sx so
            // each half-day becomes one row, with GROUP_CONCAT skipping the null pair columns.
            string sql = @"SELECT 
C_Name,D_CreateOn,UserName,sx AS CreateDate,group_concat(C_InspectionContent SEPARATOR ',') AS GroupInspectionContent,group_concat(C_Remark SEPARATOR ',') AS GroupRemark,
GROUP_CONCAT(fhm)  as 'Fhm',
GROUP_CONCAT(fhmZt)  as 'FhmZt',
GROUP_CONCAT(bzbs)  as 'Bzbs',
GROUP_CONCAT(bzbsZt)  as 'BzbsZt',
GROUP_CONCAT(zdbw)  as 'Zdbw',
GROUP_CONCAT(zdbwZt)  as 'ZdbwZt',
GROUP_CONCAT(sdwz)  as 'Sdwz',
GROUP_CONCAT(sdwzZt)  as 'SdwzZt',
GROUP_CONCAT(sstd)  as 'Sstd',
GROUP_CONCAT(sstdZt)  as 'SstdZt',
GROUP_CONCAT(xfqc)  as 'Xfqc',
GROUP_CONCAT(xfqcZt)  as 'XfqcZt',
GROUP_CONCAT(aqck)  as 'Aqck',
GROUP_CONCAT(aqckZt)  as 'AqckZt'

FROM

(
SELECT 
   C_Name,C_Status,D_CreateOn,UserName,C_InspectionContent,C_Remark,
LOWER(DATE_FORMAT(D_CreateOn,'%Y-%m-%d %p')) as sx,
CASE WHEN C_Name ='防火门' THEN C_Name ELSE NULL END AS fhm,
CASE WHEN C_Name ='防火门' THEN C_Status ELSE NULL END AS fhmZt,
CASE WHEN C_Name ='标识标志' THEN C_Name ELSE NULL END AS bzbs,
CASE WHEN C_Name ='标识标志' THEN C_Status ELSE NULL END AS bzbsZt,
CASE WHEN C_Name ='重点部位' THEN C_Name ELSE NULL END AS zdbw,
CASE WHEN C_Name ='重点部位' THEN C_Status ELSE NULL END AS zdbwZt,
CASE WHEN C_Name ='水电违章' THEN C_Name ELSE NULL END AS sdwz,
CASE WHEN C_Name ='水电违章' THEN C_Status ELSE NULL END AS sdwzZt,
CASE WHEN C_Name ='安全出口' THEN C_Name ELSE NULL END AS aqck,
CASE WHEN C_Name ='安全出口' THEN C_Status ELSE NULL END AS aqckZt,
CASE WHEN C_Name ='疏散通道' THEN C_Name ELSE NULL END AS sstd,
CASE WHEN C_Name ='疏散通道' THEN C_Status ELSE NULL END AS sstdZt,
CASE WHEN C_Name ='消防器材' THEN C_Name ELSE NULL END AS xfqc,
CASE WHEN C_Name ='消防器材' THEN C_Status ELSE NULL END AS xfqcZt
from
(
SELECT A.G_ID,A.C_PatrolItem,A.C_Name, G.C_Status ,G.D_CreateOn,E.C_Number ,E.C_Name AS SpotName,C.C_Name AS C_InspectionContent,C.C_Remark,H.C_Name AS UserName FROM TISP_ContentGroup A 
LEFT JOIN TISP_ContentGroupItem B ON B.G_ContentGroupCode = A.G_ID 
LEFT JOIN TISP_Content C ON C.C_ID = B.G_ContentCode
LEFT JOIN TISP_SpotContent D ON D.C_ContentCode = C.C_ID 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode 
LEFT JOIN TISP_Record F ON F.C_SpotCode = E.C_Code
LEFT JOIN TISP_RecordItem G ON G.C_RecordCode = F.C_ID AND G.C_ContentCode = C.C_ID 
LEFT JOIN TSYS_User H ON H.C_UserID = G.C_CreateBy WHERE A.C_Status = '1' AND A.C_StoreCode =@storeCode AND A.I_Type = 4 AND G.D_CreateOn BETWEEN  @start and @end 
)TableA GROUP BY LOWER(DATE_FORMAT(D_CreateOn,'%Y-%m-%d %p')),C_Name ORDER BY D_CreateOn DESC
) TableB GROUP BY sx";

            // Null rows from GetList are filtered out lazily; the Where is evaluated when the
            // caller enumerates the returned sequence.
            var data =  DbContext.Database.GetList<FireInspectionRecordViewModel>(sql, param).Where(d => d != null);
            return   Task.FromResult(data);
        }

        public Task<HiddenDangerRectificationAcceptanceFormViewModel> HiddenDangerRectificationAcceptanceForm(DateTime start, DateTime end, string storeCode)
        {
            var param = new MySqlParameter[]
            {
                new MySqlParameter("start",start),
                new MySqlParameter("end",end),
                new MySqlParameter("storeCode",storeCode)
            };
            // Mirrors the fire-facility query for type-2 groups, but M also returns the record
            // item's creator name and its own C_InspectionContent as AbnormalContent, and it
            // filters the store on the content's C_StoreCode rather than on the spot.
            string sql = @"SELECT A.G_ID,A.C_PatrolItem,A.C_Name, M.C_Status ,M.D_CreateOn,M.C_Number ,SpotName,H.C_Name AS C_InspectionContent,M.AbnormalContent,M.C_Remark,M.UserName
FROM TISP_ContentGroup A 
LEFT JOIN TISP_ContentGroupItem B ON B.G_ContentGroupCode = A.G_ID
LEFT JOIN TISP_Content H ON H.C_ID = B.G_ContentCode
LEFT JOIN
(
SELECT B.C_ID,A.C_Status ,A.D_CreateOn,A.C_InspectionContent AS AbnormalContent,A.C_Remark,E.C_Number ,E.C_Name AS SpotName,H.C_Name AS UserName
FROM TISP_RecordItem A 
LEFT JOIN TISP_Content B ON A.C_ContentCode = B.C_ID 
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode
LEFT JOIN TSYS_User H ON H.C_UserID = A.C_CreateBy
WHERE (A.C_Status = '2' OR A.C_Status = '3') AND (A.D_CreateOn BETWEEN  @start and @end )AND B.C_StoreCode =@storeCode
)M
ON M.C_ID = H.C_ID
WHERE A.C_Status = '1' AND A.I_Type = 2 AND A.C_StoreCode =@storeCode";

            var rows= DbContext.Database.GetList2<HiddenDangerRectificationAcceptanceFormDto>(sql, param);
            var form = new HiddenDangerRectificationAcceptanceFormViewModel();
            // With no rows the form is returned as constructed, so RectificationContent and
            // Implementation are not set by this method.
            if (rows==null || rows.FirstOrDefault() == null)
            {
                return Task.FromResult(form);
            }
            else
            {
                //隐患内容描述，隐患落实情况
                form.RectificationContent = new List<string>();
                form.Implementation = new List<string>();
                foreach (var item in rows)
                {
                    // Rows without a matching record item have a null status and are skipped.
                    // Example: number "N1", spot "S", content "C", abnormal text "T" gives "N1 S C
                    // T", and with status "2" the implementation line is "N1 S C T 已整改".
                    if (item.C_Status == "3"|| item.C_Status=="2")
                    {
                        var rectificationContent = item.C_Number + " " + item.SpotName + " " + item.C_InspectionContent + " " + item.AbnormalContent;
                        form.RectificationContent.Add(rectificationContent);
                        // Any status other than "2" reaching this line is "3", which is labelled
                        // "未整改".
                        var implementation = rectificationContent + " " + (item.C_Status == "2" ? "已整改" : "未整改");
                        form.Implementation.Add(implementation);
                    }
                }
                return Task.FromResult(form);
            }
        }

        public Task<IEnumerable<InspectionWorkOrderModel>> GetInspectionWorkOrderAsync(DateTime start, DateTime end, string storeCode, string devCode)
        {
            // Only storeCode and devCode are bound here; start and end are not used by this SQL
            // and only reach GetContentRecord.
            var param = new MySqlParameter[]
           {
            new MySqlParameter("storeCode",storeCode),
            new MySqlParameter("devCode",devCode)
           };

            string sql = @"select G.G_ID,G.C_Name,G.C_Remark,G.C_PatrolItem,H.C_ID as ContentId,H.C_Name as ContentName,H.C_Remark as ContentRemark 
from TISP_ContentGroup G
LEFT JOIN TISP_ContentGroupItem  B ON B.G_ContentGroupCode = G.G_ID
LEFT JOIN TISP_Content H ON H.C_ID = B.G_ContentCode
where G.I_Type=5 and G.C_Status='1' and G.C_StoreCode=@storeCode";

            // The device-store filter is appended only when devCode has a value; the devCode
            // parameter is passed either way.
            if (!string.IsNullOrEmpty(devCode))
            {
                sql += " and G.C_DevStoreCode=@devCode  ";
            }
            // ORDER BY is appended after the optional filter so it stays the last clause.
            sql += "  order by G.I_Sort asc";


            var dataList = DbContext.Database.GetList2<ReportContentGroupModel>(sql, param);
            if (dataList == null||dataList.FirstOrDefault() == null)
            {
                return Task.FromResult<IEnumerable<InspectionWorkOrderModel>>(new List<InspectionWorkOrderModel>());
            }
            else
            {
                try
                {
                    // Groups rows by patrol item; within a group, distinct remarks are joined with
                    // "；" and the distinct content IDs, together with the date range and store, go
                    // to GetContentRecord. The Select is deferred, so GetContentRecord runs when
                    // the result is enumerated.
                    var result = dataList.GroupBy(b => b.C_PatrolItem).Select(g => new InspectionWorkOrderModel
                    {
                        PatrolItem = g.First().C_PatrolItem,
                        Remark = string.Join("；", g.Select(x => x.C_Remark).Distinct()),
                        ContentRecordList = GetContentRecord(g.Select(x => x.ContentId).Distinct().ToList(), start, end, storeCode)
                    });
                    return Task.FromResult(result);
                }
                catch (Exception)
                {

                    return null;
                }

            }
                           
       
        }
    }
}
