using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// 报警处理记录附件仓储接口
    /// </summary>
    public interface ITmtnAlarmOrderRecordAppRepository : IRepositoryBase<TMTN_AlarmHandleRecordApp>, IRepositoryBaseById<TMTN_AlarmHandleRecordApp, string>
    {
    }
}
