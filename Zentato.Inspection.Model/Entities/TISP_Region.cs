/*
 * Entity keyed by Guid with name, image URL, status and remark; its key has the same type as
 * TISP_SpotRegion.C_RegionCode.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Region
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Status { get; set; }
        public string C_Remark { get; set; }
    }
}
