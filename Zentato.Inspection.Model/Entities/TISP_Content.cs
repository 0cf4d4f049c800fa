using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Content
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_AlarmLevel { get; set; }
        public int I_Sort { get; set; }
        public string C_Remark { get; set; }
    }
}
