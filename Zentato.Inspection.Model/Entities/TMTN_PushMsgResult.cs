using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TMTN_PushMsgResult
    {
        [Key]
        public string C_ID { get; set; }
        public string C_MessageCode { get; set; }
        public string C_Status { get; set; }
        public string C_PushMsgToCode { get; set; }
    }
}
