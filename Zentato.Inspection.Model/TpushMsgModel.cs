namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 推送消息内容
    /// </summary>
    public class TpushMsgModel
    {
        public string Msg { get; set; }
        public string CreateOn { get; set; }
    }
}
