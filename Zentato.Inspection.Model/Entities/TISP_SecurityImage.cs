/*
 * Entity holding an image URL and status for a Guid C_SecurityRecordCode, keyed by its own Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SecurityImage
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_SecurityRecordCode { get; set; }
        public string C_ImageURL { get; set; }
        public string C_Status { get; set; }
    }
}
