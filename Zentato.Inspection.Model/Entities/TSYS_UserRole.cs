/*
 * Links one user to one role by Guid codes, under its own Guid primary key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_UserRole
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_UserCode { get; set; }
        public Guid C_RoleCode { get; set; }
    }
}
