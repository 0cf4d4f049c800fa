/*
 * Entity with a Guid key, a code and name, and a city code string that refers to another row by
 * code rather than by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TBDM_Area
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_CityCode { get; set; }
    }
}
