/*
 * Holds a camera template row keyed by string, with a status, a sort order, a creation time and a
 * Guid creator reference.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_CameraTemplate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
        public Guid C_CreateBy { get; set; }
        public int I_Sort { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
