/*
 * Maps the AI box template table by name, carrying only its string key and display name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    [Table("TAIC_AIBoxTemplate")]
    public class TaicAiboxTemplate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
    }
}
