/*
 * Contract for reading secure function lock information from a network device at an IP address,
 * using the supplied network client factory.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.SecureFunctionLockMIB
{
    public interface ISecureFucntionLockMibCommand
    {
        Task<SecureFucntionLockInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null);
    }
}
