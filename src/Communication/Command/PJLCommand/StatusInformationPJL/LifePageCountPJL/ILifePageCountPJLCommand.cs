/*
 * Asks a device over a PJL channel whether its life page count may be displayed, resolving to a
 * bool.
 */
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.LifePageCountPJL
{
    public interface ILifePageCountPJLCommand
    {
        Task<bool> QueryIsEnableDisplayLifePageCountAsync(ICommunicationByPJL communication, CancellationToken? token = null);
    }
}
