/*
 * Entity for an image URL under a record item. It carries both C_RecordItemCode and C_RecordItemId
 * as Guids, a status string, a Be_Delete flag and a second status string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_RecordImage
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_ImageURL { get; set; }
        public string C_Status { get; set; }
        public Guid C_RecordItemId { get; set; }
        public bool Be_Delete { get; set; }
        public string RecordImageStatus { get; set; }
    }
}
