/*
 * Join entity linking a Guid role code to a Guid hand code, keyed by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_RoleHand
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_RoleCode { get; set; }
        public Guid C_HandCode { get; set; }
    }
}
