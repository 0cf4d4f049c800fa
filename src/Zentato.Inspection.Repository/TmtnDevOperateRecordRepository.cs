/*
 * Counts one store's maintenance records created in the last six months, split by status code '1'
 * through '7', and returns the counts as a single RepairStatistics row. Only records on spots that
 * belong to that store and have spot status '1' are counted.
 */
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public class TmtnDevOperateRecordRepository : RepositoryBase<TMTN_DevOperateRecord, Guid>, ITmtnDevOperateRecordRepository
    {
        public TmtnDevOperateRecordRepository(InspectionDbContext DbContext)
             : base(DbContext)
        {
        }

        public Task<RepairStatistics> GetDevOpsStatisticsAsync(string storeCode)
        {
            MySqlParameter[] parameters = new[] {
               new MySqlParameter("storeCode",storeCode),
            };
            // In MySQL, SUM over no rows is NULL, so each CASE turns that into 0. A store with no
            // recent records gets all seven counts as 0 instead of nulls. The six-month window is
            // measured from the database server's NOW().
            var sql = @"SELECT CASE WHEN ISNULL(SUM(if(C_Status='1',1,0))) THEN 0 ELSE SUM(if(C_Status='1',1,0)) END AS Approval,
CASE WHEN ISNULL(SUM(if(C_Status='2',1,0))) THEN 0 ELSE SUM(if(C_Status='2',1,0)) END AS Confirm ,
CASE WHEN ISNULL(SUM(if(C_Status='3',1,0))) THEN 0 ELSE SUM(if(C_Status='3',1,0)) END AS RepairOn ,
CASE WHEN ISNULL(SUM(if(C_Status='4',1,0))) THEN 0 ELSE SUM(if(C_Status='4',1,0)) END AS Complete,
CASE WHEN ISNULL(SUM(if(C_Status='5',1,0))) THEN 0 ELSE SUM(if(C_Status='5',1,0)) END AS Cancel,
CASE WHEN ISNULL(SUM(if(C_Status='6',1,0))) THEN 0 ELSE SUM(if(C_Status='6',1,0)) END AS RepairRework,  
CASE WHEN ISNULL(SUM(if(C_Status='7',1,0))) THEN 0 ELSE SUM(if(C_Status='7',1,0)) END AS RepairCompleted  
FROM (
SELECT A.D_CreateOn,A.C_Status FROM TMTN_DevOps A 
INNER JOIN TISP_Spot C ON C.C_Code = A.C_SpotCode  WHERE C.C_StoreCode =@storeCode AND C.C_Status = '1' AND A.D_CreateOn >= date_sub(NOW(),INTERVAL 6 MONTH)
)D
";
            // An aggregate with no GROUP BY always returns exactly one row, so FirstOrDefault
            // yields a populated object even for an unknown store code.
            var statistics = DbContext.Database.SqlQuery<RepairStatistics>(sql, parameters).FirstOrDefault();

            return Task.FromResult(statistics);
        }
    }
}
