/*
 * Holds user profile fields: ID, name, I_Render, birthday, post, program ID, organization, ID
 * number, address and contact details, image path and status.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.PRD
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// C_UserID and C_OrgCode are non-nullable Guids, while I_Render and D_Birthday are
        /// nullable and can be left null.
        /// </summary>
        public Guid C_UserID { get; set; }
        public string C_UserName { get; set; }
        public int? I_Render { get; set; }
        public DateTime? D_Birthday { get; set; }
        public string C_Post { get; set; }
        public string C_ProgramID { get; set; }
        public Guid C_OrgCode { get; set; }
        public string C_IDNum { get; set; }
        public string C_Address { get; set; }
        public string C_Email { get; set; }
        public string C_ImagePath { get; set; }
        public string C_Mobile { get; set; }
        public string C_Phone { get; set; }
        public string C_Status { get; set; }
    }
}
