using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 消息附件
    /// </summary>
    public class MessageFileViewModel : TSYS_MessageFile
    {
    }
}
