/*
 * Builds a per-content inspection summary for one store and time window by running a single SQL
 * query, then grouping its rows in memory by content item. Each active content item comes back
 * once, with its most recent check status and the distinct users who recorded it.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Zentato.Inspection.Repository
{
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem, Guid>, ITispRecordItemRepository
    {
        private List<InspectionWorkOrderContentRecord> GetContentRecord(List<Guid> contentIds, DateTime start, DateTime end, string storeCode)
        {
            // The LEFT JOIN keeps active content items that have no record in the window; such an
            // item yields one row with null status, date and user. BETWEEN includes both start and
            // end.
            var records = DbContext.Database.GetList2<ReportContentGroupModel>($@"select C.C_ID as ContentId,C.C_Name as ContentName,C.C_Remark as ContentRemark,
T.C_Status,T.MXID,T.D_CreateOn,T.UserName
from  TISP_Content C
LEFT JOIN (SELECT A.C_Status,A.C_ID AS MXID,A.D_CreateOn,A.C_ContentCode,
U.C_Name as UserName 
FROM (((TISP_RecordItem A
LEFT JOIN TISP_Record D ON D.C_ID = A.C_RecordCode) 
LEFT JOIN TISP_Spot E ON E.C_Code = D.C_SpotCode)
LEFT JOIN TSYS_User U ON (A.C_CreateBy=U.C_UserID))
WHERE E.C_Status = '1' AND E.C_StoreCode =@storeCode 
AND (A.D_CreateOn BETWEEN  @start and @end )) T on (C.C_ID=T.C_ContentCode)
where C.C_Status='1' and C.C_ID in ('{string.Join("','", contentIds)}')
order by C.I_Sort asc",
            new MySqlConnector.MySqlParameter[] {
            new MySqlConnector.MySqlParameter("start", start),
             new MySqlConnector.MySqlParameter("end", end),
             new MySqlConnector.MySqlParameter("storeCode", storeCode) });
            // An empty result gives null rather than an empty list.
            if (records == null || records.FirstOrDefault() == null)
                return null;
            // GroupBy keeps the order in which each key first appears, so the I_Sort order is
            // preserved. For example, records at 09:00 with status 0 and at 10:00 with status 1
            // give CheckStatus 1.
            var list = records.GroupBy(b => b.ContentId).Select(g => new InspectionWorkOrderContentRecord
            {
                Name = g.First().ContentName,
                Remark = g.First().ContentRemark,
                CheckStatus = g.OrderByDescending(x => x.D_CreateOn)?.First()?.C_Status,
                UserName = g.Where(x => !string.IsNullOrEmpty(x.UserName)).Select(x => x.UserName).Distinct().ToList()
            });
            return list.ToList();
        }
    }
}
