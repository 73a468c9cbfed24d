/*
 * Reads a device's fax memory status over SNMP in up to three stages, each awaited in turn: a
 * fax-support flag, then the receive mode, then the receive counts. An unreadable or false support
 * flag ends the query early with the all-default not-supported result.
 * FaxMemoryInformationMibCommandCreater.CreateAsync runs this query once to decide which command
 * to hand out.
 */
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB.Other;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    /// <summary>
    /// Fax Memory 정보를 얻는 MIB command
    /// </summary>
    public class FaxMemoryInformationMibCommand : IFaxMemoryInformationMibCommand
    {
        public async Task<FaxMemoryInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oidFaxSupport = new OID_FaxSupport();
            var isFaxSupported = await new SingleMibCommand()
                 .SendAsync(
                    factory,
                    ipAddress,
                    oidFaxSupport,
                    token)
            .ConfigureAwait(false);

            // A missing value is treated the same as false, so a device that gives no answer is
            // reported as having no fax.
            if (!isFaxSupported.HasValue || !isFaxSupported.Value)
            {
                return FaxMemoryInformation.CreateNotSupported();
            }

            // The two sub-queries run one after another on the same factory and token, and their
            // own not-supported results are passed through unchanged.
            var faxReceiveModeInformation = await new FaxMemoryReceivedModeInformationMibCommand()
                .QueryAsync(
                    factory,
                    ipAddress,
                    token)
                .ConfigureAwait(false);

            var faxMemoryCountInformation = await new FaxMemoryReceiveCountInformationMibCommand()
                .QueryAsync(
                    factory,
                    ipAddress,
                    token)
                .ConfigureAwait(false);

            return new FaxMemoryInformation(
                isFaxSupported: isFaxSupported.Value,
                faxMemoryReceivedMode: faxReceiveModeInformation,
                faxMemoryReceiveCount: faxMemoryCountInformation);
        }        
    }
}
