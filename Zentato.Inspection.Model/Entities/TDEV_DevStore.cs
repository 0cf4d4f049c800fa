using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevStore
    {
        [Key]
        public string C_ID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Name { get; set; }
        public string C_Url { get; set; }
        public string C_StaticUrl { get; set; }
    }
}
