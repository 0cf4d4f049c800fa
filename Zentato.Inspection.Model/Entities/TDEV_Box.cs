/*
 * Entity whose primary key is a string C_ID rather than a Guid. It carries a number, status, store
 * code and template code as strings, plus an int sort order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TDEV_Box
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_BoxNo { get; set; }
        public string C_Status { get; set; }
        public string C_StoreCode { get; set; }
        public string C_BoxTempCode { get; set; }
        public int I_Sort { get; set; }
    }
}
