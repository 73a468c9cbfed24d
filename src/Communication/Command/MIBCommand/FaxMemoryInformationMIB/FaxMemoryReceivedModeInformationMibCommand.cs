/*
 * Reads a fax memory receive-mode summary over SNMP: first the supported modes, by walking indexed
 * entries, and then the current mode. Both raw integers are checked against
 * FaxMemoryReceivedModeType before casting.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;


namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB
{
    public class FaxMemoryReceivedModeInformationMibCommand
    {
        /// <summary>
        /// The two reads run one after the other, and the current mode is read even when no
        /// supported mode was found.
        /// </summary>
        public async Task<FaxMemoryReceivedModeInformation> QueryAsync(IBrNetworkClientFactory factory,IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var supportedModes = await QueryFaxMemoryReceivedSupportModesAsync(factory, ipAddress, token).ConfigureAwait(false);
            var currentMode = await QueryCurrentFaxMemoryReceivedModeAsync(factory, ipAddress, token).ConfigureAwait(false);

            return new FaxMemoryReceivedModeInformation(currentMode, supportedModes);
        }

        private async Task<IEnumerable<FaxMemoryReceivedModeType>> QueryFaxMemoryReceivedSupportModesAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            List<FaxMemoryReceivedModeType> supportedModes = new List<FaxMemoryReceivedModeType>();
            int index = 1;
            while (true)
            {
                // The walk gives up at index 100, so index 99 is the highest requested.
                if(100 <= index)
                {
                    // RFC 2571
                    // INDEX {brFaxReceiveModeSupportExNumIndex}
                    // brFaxReceiveModeSupportExNumIndex INTEGER(1..1023)
                    break;
                }

                var oid = new OID_FaxReceiveModeSupportEx(index);
                var receivedObject = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
                // A missing value ends the walk. A value outside the enum does not end it: it is
                // skipped and the next index is read.
                if (receivedObject.HasValue == false)
                {
                    break;
                }
                var modeType = ToFaxMemoryReceivedModeType(receivedObject.Value);
                if (modeType != FaxMemoryReceivedModeType.Unknown)
                {
                    supportedModes.Add(modeType);
                    // Cancellation is checked only after a mode is added. The token is also handed
                    // to each SendAsync call.
                    token?.ThrowIfCancellationRequested();
                }
                index++;
            }
            return supportedModes;
        }

        private async Task<FaxMemoryReceivedModeType> QueryCurrentFaxMemoryReceivedModeAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_FaxCurrentReceiveMode();
            var receivedValue = await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false);
            if (receivedValue.HasValue == false)
            {
                // A missing value gives NotSupported, whereas a value that is present but
                // undefined gives Unknown from the conversion below.
                return FaxMemoryReceivedModeType.NotSupported;
            }
            return ToFaxMemoryReceivedModeType(receivedValue.Value);
        }

        /// <summary>
        /// Enum.IsDefined guards the cast, so any integer that is not a declared member gives
        /// Unknown.
        /// </summary>
        private FaxMemoryReceivedModeType ToFaxMemoryReceivedModeType(int receivedValue)
        {
            if (System.Enum.IsDefined(typeof(FaxMemoryReceivedModeType), receivedValue) == false)
            {
                return FaxMemoryReceivedModeType.Unknown;
            }
            return (FaxMemoryReceivedModeType)receivedValue;
        }
    }
}
