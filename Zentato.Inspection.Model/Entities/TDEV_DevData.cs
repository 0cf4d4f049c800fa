/*
 * Entity holding one value for a device code and config code pair. C_Value is stored as a string
 * with a creation time, so readers convert it themselves.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevData
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_ConfigCode { get; set; }
        public string C_Value { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
