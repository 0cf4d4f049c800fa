/*
 * Describes one message recipient for a device: a Guid code, a display name and a role name.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 设备消息接收用户
    /// </summary>
    public class TmtnPushMsgToUserViewModel
    {
        public Guid PushPersonCode { get; set; }
        public string PushPersonName { get; set; }
        public string RoleName { get; set; }
    }
}
