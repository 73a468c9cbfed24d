/*
 * Contract for querying all supply data over a PJL channel, returning a
 * BrAllSupplyPJLCommandResponse.
 */
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL
{
    public interface IBrAllSupplyPJLCommand
    {
        Task<BrAllSupplyPJLCommandResponse> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null);
    }
}
