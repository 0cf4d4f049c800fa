/*
 * Looks up one user by Guid user id or by the WxOpenId string.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 用户查询
    /// </summary>
    public class TsysUserSearchModel
    {
        public Guid C_UserID { get; set; }
        public string WxOpenId { get; set; }
    }
}
