/*
 * Entity linking a string store code to a Guid org code with a type string, keyed by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_StoreOrg
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_StoreCode { get; set; }
        public Guid C_OrgCode { get; set; }
        public string C_Type { get; set; }
    }
}
