/*
 * Join entity linking a Guid role code to a string privilege code, the type of the TSYS_Priv key;
 * keyed by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_RolePriv
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_RoleCode { get; set; }
        public string C_PrivilegeCode { get; set; }
    }
}
