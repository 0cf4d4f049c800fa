/*
 * Entity keyed by a string C_ID that holds a name, store code, status and creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TLGS_LargeScreen
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
