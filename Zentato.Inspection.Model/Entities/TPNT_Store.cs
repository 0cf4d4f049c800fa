/*
 * Entity keyed by Guid with a separate string C_Code, plus name, type code, area code, status and
 * an int sort order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_Store
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_TypeCode { get; set; }
        public string C_AreaCode { get; set; }
        public string C_Status { get; set; }
        public int I_Sort { get; set; }
    }
}
