/*
 * A Guid code paired with a display name, one option of a selection list.
 */
using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运行台账配置下拉
    /// </summary>
    public class DevOpeAccountConfigSelect
    {
        public Guid code { get; set; }
        public string name { get; set; }
    }
}
