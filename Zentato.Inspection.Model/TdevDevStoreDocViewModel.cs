using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备文档与模板档案
    /// </summary>
    public class TdevDevStoreDocViewModel : TDEV_DevStoreDoc
    {
    }
}
