/*
 * Entity keyed by the Guid C_Code, holding names, type, license code, status, contact and GIS
 * fields, sort order, remark and audit fields, plus an int K_ID next to the Guid key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Org
    {
        [Key]
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_LName { get; set; }
        public string C_Type { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Status { get; set; }
        public int K_ID { get; set; }
        /// <summary>
        /// A nullable Guid, the same type as the key, so a row can refer to another row or to none.
        /// </summary>
        public Guid? C_ParentCode { get; set; }
        public string C_Level { get; set; }
        public string C_Phone { get; set; }
        public string C_Linker { get; set; }
        public string C_GIS { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime? D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
    }
}
