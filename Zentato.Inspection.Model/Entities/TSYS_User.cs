/*
 * Entity keyed by the Guid C_UserID and tied to an org code and a license code. It holds a user
 * name, profile and contact fields, a password string, remark and status, with several nullable
 * values such as birthday and sort order.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_User
    {
        [Key]
        public Guid C_UserID { get; set; }
        /// <summary>
        /// A non-nullable Guid, the same type as the TSYS_Org key, so every user row carries an org
        /// value.
        /// </summary>
        public Guid C_OrgCode { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Post { get; set; }
        public string C_UserName { get; set; }
        public string C_WechatID { get; set; }
        public string C_ProgramID { get; set; }
        public string C_Name { get; set; }
        public int? I_Render { get; set; }
        public string C_IDNum { get; set; }
        public string C_ImagePath { get; set; }
        public DateTime? D_BirthDay { get; set; }
        public string C_Address { get; set; }
        public int? I_Sort { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Email { get; set; }
        public string C_Password { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }
}
