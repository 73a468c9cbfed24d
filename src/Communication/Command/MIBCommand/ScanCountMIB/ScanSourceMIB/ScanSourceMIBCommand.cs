/*
 * Discovers which scan sources a device exposes by reading the scan source type table index by
 * index and converting each raw answer with RawDataToScanSourceType.Change. The list overload
 * walks indexes 1 through 255 in order and stops at the first entry that converts to UnKnown.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB.ScanSourceMIB
{
    public class ScanSourceMIBCommand
    {
        public async Task<ScanSourceType> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, int index, CancellationToken? token = null)
        {
            var oid = new OID_BrScanCountType(index);
            var scanSourceRawData =   await new SingleMibCommand()
                .SendAsync(
                    factory,
                    ipAddress,
                    oid,
                    token).ConfigureAwait(false);

            return RawDataToScanSourceType.Change(scanSourceRawData);
        }

        public async Task<List<ScanSourceType>> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var scanSources = new List<ScanSourceType>();

            foreach (var index in Enumerable.Range(1, 0xFF))
            {
                var sourceType = await QueryAsync(factory, ipAddress, index, token).ConfigureAwait(false);
                // No entry after the first UnKnown is ever read. An UnKnown at index 1 gives an
                // empty list, which ScanCountMibCommandCreater turns into the not-supported
                // command. Entries are kept in index order, and duplicates are not removed.
                if (sourceType == ScanSourceType.UnKnown) break;

                scanSources.Add(sourceType);
            }

            return scanSources;
        }



    }
}
