/*
 * Contract for a PJL command that exposes its base command string and sends it over a PJL channel.
 * It returns the reply either as raw text or as PJLResponceData.
 */
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common
{
    public interface IPJLCommand
    {
        PJLCommandBaseString PjlCommandBaseString { get; }

        Task<string> QueryAsyncRawString(ICommunicationByPJL communication, CancellationToken? token = null);

        Task<PJLResponceData> QueryAsyncRawData(ICommunicationByPJL communication, CancellationToken? token = null);
    }
}
