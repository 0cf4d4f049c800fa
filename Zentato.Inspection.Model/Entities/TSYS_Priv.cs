/*
 * Entity keyed by its string C_Code, with a string C_ParentCode of the same type so entries can
 * refer to another entry. It also holds module, name, type, remark, image and page URLs, sort
 * order and status.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Priv
    {
        [Key]
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Module { get; set; }
        public string C_Name { get; set; }
        public string C_Type { get; set; }
        public string C_Remark { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public int I_Sort { get; set; }
        public string C_Status { get; set; }
    }
}
