/*
 * Entity keyed by Guid and tied to a Guid C_OrgCode, with name, status, sort order, number,
 * machine code and marker.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_Hand
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_Status { get; set; }
        public Guid C_OrgCode { get; set; }
        public int I_Sort { get; set; }
        public string C_HandNo { get; set; }
        public string C_MachineCode { get; set; }
        public string C_Marker { get; set; }
    }
}
