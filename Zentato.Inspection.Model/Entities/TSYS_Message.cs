/*
 * Entity keyed by string holding content for C_DevStoreCode and a message type code.
 * I_GenerationType, I_MsgStatus and D_MsgCreateOn are nullable, and C_Status is a separate string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Message
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Content { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_MsgTypeCode { get; set; }
        public int? I_GenerationType { get; set; }
        public int? I_MsgStatus { get; set; }
        public DateTime? D_MsgCreateOn { get; set; }
        public string C_Status { get; set; }
    }
}
