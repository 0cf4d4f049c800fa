/*
 * Answers alarm-message push requests with success without reading the model or touching any
 * store.
 */
using Zentato.Inspection.Model;
using System;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 消息推送存储
    /// </summary>
    public class PushMsgRepository : IPushMsgRepository
    {
        /// <summary>
        /// 告警消息推送
        /// </summary>
        /// <param name="pushModel"></param>
        /// <returns></returns>
        public async Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel)
        {
            // Task.FromResult is already complete, so every call, even with a null model, yields
            // true.
            return await Task.FromResult<bool>(true);
        }
    }
}
