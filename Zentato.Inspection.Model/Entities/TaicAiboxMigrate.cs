/*
 * Maps the AI box migration table by name and exposes only its string primary key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    [Table("TAIC_AIBoxMigrate")]
    public class TaicAiboxMigrate
    {
        [Key]
        public string C_ID { get; set; }
    }
}
