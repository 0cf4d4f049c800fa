/*
 * Carries only a mobile number and an ID number for creating a user, and this class does no
 * checking of either.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 新建用户
    /// </summary>
    public class TsysUserCreateViewModel
    {
        public string C_Mobile { get; set; }
        public string C_IDNum { get; set; }
    }
}
