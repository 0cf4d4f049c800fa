/*
 * Entity pairing C_DevStoreCode with a box code, both strings, keyed by a string C_ID and stamped
 * with a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_DevBox
    {
        [Key]
        public string C_ID { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_BoxCode { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
