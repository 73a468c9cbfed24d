/*
 * Contract for reading fax memory information from a network device at an IP address. The supplied
 * factory creates the network clients the query needs.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;

using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other
{
    public interface IFaxMemoryInformationMibCommand
    {
        Task<FaxMemoryInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null);
    }
}
