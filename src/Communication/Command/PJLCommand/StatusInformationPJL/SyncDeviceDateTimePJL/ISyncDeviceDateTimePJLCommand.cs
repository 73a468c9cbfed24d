/*
 * Sends the current time to a device over a PJL channel, resolving to a bool result.
 */
using System.Threading;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SyncDeviceDateTimePJL
{
    public interface ISyncDeviceDateTimePJLCommand
    {
        Task<bool> SetCurrentTimeAsync(ICommunicationByPJL communication, CancellationToken? token = null);
    }
}
