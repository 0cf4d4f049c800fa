/*
 * Join entity linking a spot Guid to a region Guid, with creator and creation time, keyed by its
 * own Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SpotRegion
    {
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_SpotCode { get; set; }
        public Guid C_RegionCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
