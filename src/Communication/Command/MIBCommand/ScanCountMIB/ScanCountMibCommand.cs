/*
 * Lists the scan sources a device reports and reads one scan counter for each, returning a
 * ScanCountInformation for every source that produced a count. Sources are queried one at a time,
 * in the order ScanSourceMIBCommand returns them.
 */
using System.Collections.Generic;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB.ScanSourceMIB;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB
{
    public class ScanCountMibCommand : IScanCountMibCommand
    {
        public async Task<List<ScanCountInformation>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var scanSourceTypes = await new ScanSourceMIBCommand().QueryAsync(factory, ipAddress, token);

            var scanCountInformations = new List<ScanCountInformation>();

            foreach (var sourceType in scanSourceTypes)
            {
                var scanCount = await new ScanCountMIBCommand().QueryAsync(factory, ipAddress, sourceType, token);

                // A source whose counter has no value is left out, so the result may be shorter
                // than the source list, or empty.
                if (scanCount != null)
                {
                    scanCountInformations.Add(new ScanCountInformation(sourceType, scanCount.Value));
                }
            }

            return scanCountInformations;
        }

    }
}
