/*
 * Entity linking a camera code to a box code as strings, with a Guid C_ID marked by [Key] as its
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TAIC_DevAIBox
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_CameraCode { get; set; }
        public string C_AIBoxCode { get; set; }
    }
}
