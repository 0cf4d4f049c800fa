/*
 * Maps the AI box to its table through the explicit Table attribute, so the class name does not
 * set the table name; the row holds identifiers, template and store placement, audit fields and
 * status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    [Table("TAIC_AIBox")]
    public class TaicAibox
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_AIBoxNo { get; set; }
        public string C_QRCode { get; set; }
        public string C_MachineCode { get; set; }
        /// <summary>
        /// Production date and last-update time are nullable, so rows without them keep null
        /// instead of DateTime.MinValue.
        /// </summary>
        public DateTime? D_ProdDate { get; set; }
        public string C_AIBoxTemplateCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_CfgUrl { get; set; }
        public int I_Sort { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_RunStatus { get; set; }
        /// <summary>
        /// C_Status is an int here, not a string as in the camera entities.
        /// </summary>
        public int C_Status { get; set; }
    }
}
