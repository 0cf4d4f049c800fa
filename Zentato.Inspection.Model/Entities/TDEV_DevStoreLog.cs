/*
 * Entity exposing only its Guid key; this class maps no other columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevStoreLog
    {
        [Key]
        public Guid C_ID { get; set; }
    }
}
