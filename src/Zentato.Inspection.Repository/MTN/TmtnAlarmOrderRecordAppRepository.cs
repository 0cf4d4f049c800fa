/*
 * Gives data access to TMTN_AlarmHandleRecordApp entities keyed by string, using only the generic
 * operations inherited from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.MTN.Interface;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 报警处理记录附件仓储实现
    /// </summary>
    public class TmtnAlarmOrderRecordAppRepository : RepositoryBase<TMTN_AlarmHandleRecordApp, string>, ITmtnAlarmOrderRecordAppRepository
    {
        public TmtnAlarmOrderRecordAppRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }

    }
}
