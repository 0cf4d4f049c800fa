/*
 * Holds a camera as a row with a string primary key, a name, number, codes, run and overall
 * status, type, video URL, template and store codes, a sort order and a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_Camera
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_CameraNo { get; set; }
        public string C_RunStatus { get; set; }
        public string C_Status { get; set; }
        public string C_Serial { get; set; }
        public string C_CameraCode { get; set; }
        public string C_Type { get; set; }
        public string C_VideoURL { get; set; }
        public string C_CameraTempCode { get; set; }
        public string C_StoreCode { get; set; }
        /// <summary>
        /// I_Sort and D_CreateOn are value types, so an unset row holds 0 and DateTime.MinValue
        /// rather than null.
        /// </summary>
        public int I_Sort { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
