/*
 * Entity for a named entry with a URL under a C_DevTempCode. It holds a type, remark, status,
 * creator and creation time, keyed by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DeviceTempArchives
    {
        [Key]
        public Guid C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_Type { get; set; }
        public string C_Url { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
    }
}
