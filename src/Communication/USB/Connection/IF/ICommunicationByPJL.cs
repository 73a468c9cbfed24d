/*
 * Disposable PJL channel that sends a PJL base string and asynchronously returns the receive
 * result. It also exposes its communication timeout.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF
{
    public interface ICommunicationByPJL : IDisposable
    {
        Task<BrCommunicationReceiveResult> QueryAsync(PJLCommandBaseString pjlBaseString, CancellationToken? token = null);

        TimeSpan CommunicationTimeout { get; }
    }
}
