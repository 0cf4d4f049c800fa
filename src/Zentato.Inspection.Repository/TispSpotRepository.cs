/*
 * Reads inspection spot data from MySQL through the EF Core context inherited from RepositoryBase
 * and returns view models rather than entities. One method uses a LINQ join. The others run raw
 * SQL with named MySqlParameter values bound to @-placeholders, read the results synchronously and
 * wrap them in completed Tasks with Task.FromResult. The QR-code lookups also filter by store
 * code, and the content lookup regroups flat joined rows into one model per spot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Repository
{
    public class TispSpotRepository : RepositoryBase<TISP_Spot, Guid>, ITispSpotRepository
    {
        public TispSpotRepository(InspectionDbContext dbContext) : base(dbContext) { }
        /// <summary>
        /// 获取点位关联内容列表
        /// </summary>
        /// <returns></returns>
        public List<TispSpotViewModel> GetTispSpotJoinContent()
        {
            // This is an inner join, so a spot yields one view model for each linked content row,
            // and spots with no content are left out. Only the code and creator fields are copied.
            return DbContext.TISP_Spot.Join(DbContext.TISP_SpotContent, spot => spot.C_Code, spotContent => spotContent.C_SpotCode,
                (spot, spotContent) => new TispSpotViewModel()
                {
                    C_Code = spot.C_Code,
                    C_CreateBy = spot.C_CreateBy,
                    D_CreateOn = spot.D_CreateOn
                }).ToList();

        }
        /// <summary>
        /// 根据调查点获取点位
        /// </summary>
        /// <returns></returns>
        public Task<TispSpotViewModel> GetSpotByQRCodeAsync(string qRCode, string storeCode)
        {

            var parameterQRCode = new MySqlParameter("qRCode", qRCode);//调查点条码
            var parameterstoreCode = new MySqlParameter("storeCode", storeCode);//门店C_Code

            // FirstOrDefault gives null when no spot matches both the QR code and the store. If
            // several match, the first row the database returns is used.
            TispSpotViewModel tispSpot = DbContext.Database
                            .SqlQuery<TispSpotViewModel>("SELECT C_Code,C_Number,C_Name,C_Position,C_QRCode,C_GPS,C_Remark,I_Offset From TISP_Spot WHERE C_QRCode =@qRCode AND C_StoreCode=@storeCode", new[] { parameterQRCode, parameterstoreCode }).FirstOrDefault<TispSpotViewModel>();

            return Task.FromResult(tispSpot);
        }
        public Task<TispSpotDevStoreViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode)
        {

            var parameterQRCode = new MySqlParameter("qRCode", qRCode);//调查点条码
            var parameterstoreCode = new MySqlParameter("storeCode", storeCode);//门店C_Code

            // The scanned code may match either the spot's QR code or the device store's number
            // code. Both the spot and the device store must have status '1', and the inner joins
            // drop spots without a device link.
            TispSpotDevStoreViewModel tispSpotDevStore = DbContext.Database
                            .SqlQuery<TispSpotDevStoreViewModel>(@"SELECT A.C_Code,A.C_Number,A.C_Name,A.C_Position,A.C_QRCode,A.C_GPS,A.C_Remark,A.I_Offset,B.C_DevStoreCode,C.C_Name AS C_DevStoreName,C.C_NumberCode AS C_DevNumberCode From TISP_Spot A
INNER JOIN TDEV_DevSpot B ON B.C_SpotCode = A.C_Code
INNER JOIN TDEV_DevStore C ON C.C_ID = B.C_DevStoreCode
WHERE (A.C_QRCode =@qRCode OR C.C_NumberCode = @qRCode) And A.C_StoreCode = @storeCode And A.C_Status = '1' AND C.C_Status = '1'", new[] { parameterQRCode, parameterstoreCode }).FirstOrDefault<TispSpotDevStoreViewModel>();

            return Task.FromResult(tispSpotDevStore);
        }
        public Task<TispSpotViewModel> GetAllSpotBySqlAsync()
        {


            // Only the earliest-created active spot comes back, or null when there is none.
            TispSpotViewModel tispSpot = DbContext.Database
                            .SqlQuery<TispSpotViewModel>("SELECT C_Code,C_Number,C_Name,C_Position,C_QRCode,C_GPS,C_Remark,I_Offset From TISP_Spot WHERE C_Status = '1' ORDER BY D_CreateOn ASC", null).FirstOrDefault<TispSpotViewModel>();

            return Task.FromResult(tispSpot);
        }

        public Task<IEnumerable<TispSpotContentsViewModel>> GetSpotContentsByQRCodeAsync(string qRCode)
        {
            var parameterList = new[] {
                new MySqlParameter("qRCode", qRCode),
            };
            // The query starts from TISP_Content and left-joins spots, but the WHERE on A.C_QRCode
            // drops rows without a matching spot. The result is therefore only the contents linked
            // to that spot.
            var sql = "SELECT A.*,B.C_ContentCode AS C_ContentId,C.C_AlarmLevel AS C_ContentAlarmLevel,C.C_Name AS C_ContentName From TISP_Content C LEFT JOIN TISP_SpotContent B ON C.C_ID = B.C_ContentCode  LEFT OUTER  JOIN  TISP_Spot A ON A.C_Code = B.C_SpotCode WHERE A.C_QRCode =@qRCode";

            var result = DbContext.Database.GetList<TispSpotsContentsViewModel>(sql, parameterList);
            // A null list or a null first row raises an exception whose message means no data
            // record.
            if (result == null || result.First() == null) { throw new Exception("没有数据记录"); }
            // Rows are grouped by spot code, and each group becomes one model. For example, three
            // rows for spot S1 give one model with three entries in SpotContentList, and its spot
            // fields come from the group's first row. The grouping is lazy and runs again on each
            // enumeration.
            IEnumerable<TispSpotContentsViewModel> tispContents = result.GroupBy(b => b.C_Code).Select(g => new TispSpotContentsViewModel()
            {
                C_Code = g.Key,
                SpotContentList = g.Select(c => new SpotContent { C_ContentId  = c.C_ContentId , C_ContentAlarmLevel = c.C_ContentAlarmLevel , C_ContentName = c.C_ContentName}).ToList(),
                C_GPS = g.First().C_GPS,
                C_Name = g.FirstOrDefault().C_Name,
                C_Number = g.FirstOrDefault().C_Number,
                C_Position = g.FirstOrDefault().C_Position,
                C_QRCode = g.FirstOrDefault().C_QRCode,
                C_Remark = g.FirstOrDefault().C_Remark
            });

            return Task.FromResult(tispContents);
        }
    }
}
