/*
 * Entity tying an instruction string to a command code, with an int I_ExeOrder, a creation time
 * and a string key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_CmdInstruction
    {
        [Key]
        public string C_ID { get; set; }
        public string C_CmdCode { get; set; }
        public string C_Instruction { get; set; }
        public int I_ExeOrder { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
