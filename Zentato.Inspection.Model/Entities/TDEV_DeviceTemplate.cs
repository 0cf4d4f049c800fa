/*
 * Entity keyed by Guid that stores a name, category, image path, manufacturer, a C_Parameter
 * string and a marker string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DeviceTemplate
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_Category { get; set; }
        public string C_ImagePath { get; set; }
        public string C_Manufacturer { get; set; }
        public string C_Parameter { get; set; }
        public string C_Marker { get; set; }
    }
}
