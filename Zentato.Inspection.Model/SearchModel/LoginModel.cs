/*
 * Carries login input: a mobile number, a password and a privilege module string.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 登录
    /// </summary>
    public class LoginModel
    {
        public string Mobile { get; set; }
        public string Password { get; set; }
        public string PrivModule { get; set; }
    }
}
