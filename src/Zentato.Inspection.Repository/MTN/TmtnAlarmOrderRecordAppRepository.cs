using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.MTN.Interface;

namespace Zentato.Inspection.Repository.MTN
{
    /// <summary>
    /// 运维部报修记录
    /// </summary>
    public class TmtnAlarmOrderRecordAppRepository : RepositoryBase<TMTN_AlarmHandleRecordApp, string>, ITmtnAlarmOrderRecordAppRepository
    {
        public TmtnAlarmOrderRecordAppRepository(InspectionDbContext DbContext) : base(DbContext)
        {
        }

    }
}
