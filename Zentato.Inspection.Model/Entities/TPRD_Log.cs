/*
 * Entity exposing only its Guid key; this class maps no other columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_Log
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
