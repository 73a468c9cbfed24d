/*
 * Contract for asking a networked device at an IP address for its scan counts. The counts come
 * back as a list of ScanCountInformation entries, and connections come from the factory.
 */
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB
{
    public interface IScanCountMibCommand
    {
        Task<List<ScanCountInformation>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null);
    }
}
