/*
 * Extends TMTN_AlarmHandleRecord with the alarm order name and the creator's name.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.MTN
{
    /// <summary>
    /// 报警处理记录
    /// </summary>
    public class AlarmOrderRecordViewModel : TMTN_AlarmHandleRecord
    {
        public string C_AlarmOrderName { get; set; }
        public string C_CreateName { get; set; }
    }
}
