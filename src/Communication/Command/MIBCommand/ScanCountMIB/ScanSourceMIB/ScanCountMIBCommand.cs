/*
 * Reads the scan counter for one scan source, building the counter OID from the source's integer
 * value. The enum overload casts ScanSourceType to int and delegates, and the task from
 * SingleMibCommand is returned here without being awaited.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB.ScanSourceMIB
{
    public class ScanCountMIBCommand
    {
        public Task<int?> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, int sourceType, CancellationToken? token = null)
        {
            // A negative source type sends no request to the device.
            if (sourceType < 0) return null;

            var oid = new OID_BrScanCountCounter(sourceType);
            return new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oid,
                    token);
        }

        public Task<int?> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, ScanSourceType sourceType, CancellationToken? token = null)
        {
            // The enum's underlying number is what ends up in the counter OID.
            return QueryAsync(factory, ipAddress, (int)sourceType, token);
        }
    }
}
