namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维记录固废信息（C_SolidWaste 的 JSON）
    /// </summary>
    public class SolidWaste
    {
    }
}
