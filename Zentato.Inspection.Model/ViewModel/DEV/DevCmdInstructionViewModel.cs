/*
 * Extends TDEV_CmdInstruction with the name of the command and the name of the instruction.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// 指令与指令集关系
    /// </summary>
    public class DevCmdInstructionViewModel : TDEV_CmdInstruction
    {
        public string C_CmdName { get; set; }
        public string C_InstructionName { get; set; }
    }
}
