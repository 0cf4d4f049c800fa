/*
 * Join entity pairing a spot Guid with a user Guid plus a remark, keyed by its own Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SpotUser
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_SpotCode { get; set; }
        public Guid C_UserCode { get; set; }
        public string C_Remark { get; set; }
    }
}
