/*
 * Extends TDEV_Instruction with a command code and an execution order, both non-optional here.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 指令包含的指令集
    /// </summary>
    public class DevInstructionInfo : TDEV_Instruction
    {
        public string C_CmdCode { get; set; }
        public int I_ExeOrder { get; set; }
    }
}
