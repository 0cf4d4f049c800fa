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
    }
}
