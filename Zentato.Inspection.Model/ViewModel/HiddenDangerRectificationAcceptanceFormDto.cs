/*
 * Holds one detail row for the hazard rectification form: status, number, spot name, inspection
 * content and abnormal content.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 隐患整改明细行
    /// </summary>
    public class HiddenDangerRectificationAcceptanceFormDto
    {
        public string C_Status { get; set; }
        public string C_Number { get; set; }
        public string SpotName { get; set; }
        public string C_InspectionContent { get; set; }
        public string AbnormalContent { get; set; }
    }
}
