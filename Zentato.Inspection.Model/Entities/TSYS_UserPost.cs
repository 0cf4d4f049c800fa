/*
 * Entity with a Guid key and a Guid G_UserCode, the same type as the TSYS_User key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_UserPost
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid G_UserCode { get; set; }
    }
}
