/*
 * Filters alarm video records by id, push result code, device code, type and camera service type,
 * with paging fields and a total count slot.
 */
namespace Zentato.Inspection.Model.SearchModel.MTN
{
    /// <summary>
    /// 报警录像记录查询条件
    /// </summary>
    public class AlarmShadowRecordSearch
    {
        public string C_ID { get; set; }
        public string C_PushMsgResultCode { get; set; }
        public string C_DevCode { get; set; }
        public string C_Type { get; set; }
        public string C_CameraServiceType { get; set; }
        public int TotalCount { get; set; }
        public bool IsPagination { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}
