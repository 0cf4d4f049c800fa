/*
 * Extends TDEV_Instruction with protocol and box names, plus a command code and an optional
 * execution order.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 指令集
    /// </summary>
    public class DevInstructionViewModel : TDEV_Instruction
    {
        public string C_ProtocolName { get; set; }
        public string C_BoxName { get; set; }
        public string C_CmdCode { get; set; }
        /// <summary>
        /// Nullable here, unlike in DevInstructionInfo, so an unset order is null rather than 0.
        /// </summary>
        public int? I_ExeOrder { get; set; }
    }
}
