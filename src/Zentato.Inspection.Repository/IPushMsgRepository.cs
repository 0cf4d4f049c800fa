/*
 * Declares one async push operation that takes a TpushMsgModel and returns a success flag.
 */
using Zentato.Inspection.Model;
using System.Threading.Tasks;

namespace Zentato.Inspection.Repository
{
    public interface IPushMsgRepository
    {

        Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel);
    }
}
