using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.StatusMessageMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.Utility;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB
{
    /// <summary>
    /// Status over SNMP with the device's own status text; the supplies come from the injected
    /// maintenance command.
    /// </summary>
    public class StatusInformationMibCommand_V3 : IStatusInformationMibCommand
    {
        private readonly IBrInfoMaintenancePrinterMibCommand _BrInfoMaintenancePrinterMibCommand;

        public StatusInformationMibCommand_V3(IBrInfoMaintenancePrinterMibCommand brInfoMaintenancePrinterMibCommand)
        {
            _BrInfoMaintenancePrinterMibCommand = brInfoMaintenancePrinterMibCommand;
        }

        /// <summary>
        /// The device supports this version when it answers its alert status text.
        /// </summary>
        public async Task<bool> IsSupported(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_BrInfoAlertStatusDescription();
            return await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false) != null;
        }

        public async Task<StatusInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var code = RawDataToStatusCode.Change(await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_DeviceStatusCode(), token).ConfigureAwait(false));
            var type = RawDataToStatusType.Change(await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_DeviceStatusType(), token).ConfigureAwait(false));
            var message = await new StatusMessageMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            var supplies = await _BrInfoMaintenancePrinterMibCommand.QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            return new StatusInformation(code, message, type, _BrInfoMaintenancePrinterMibCommand.SuppiesMethod, supplies);
        }

        public IBrInfoMaintenancePrinterMibCommand GetBrInfoMaintenancePrinterMibCommand()
        {
            return _BrInfoMaintenancePrinterMibCommand;
        }

        /// <summary>
        /// This version uses the device's text, so it has no local status message.
        /// </summary>
        public ILocalStatusMessage GetLocalStatusMessage()
        {
            return null;
        }
    }

    /// <summary>
    /// Status over SNMP for devices without their own status text: the text is the local message
    /// for the status code.
    /// </summary>
    public class StatusInformationMibCommand_V2 : IStatusInformationMibCommand
    {
        private readonly IBrInfoMaintenancePrinterMibCommand _BrInfoMaintenancePrinterMibCommand;
        private readonly ILocalStatusMessage _LocalStatusMessage;

        public StatusInformationMibCommand_V2(IBrInfoMaintenancePrinterMibCommand brInfoMaintenancePrinterMibCommand, ILocalStatusMessage localStatusMessage)
        {
            _BrInfoMaintenancePrinterMibCommand = brInfoMaintenancePrinterMibCommand;
            _LocalStatusMessage = localStatusMessage;
        }

        public async Task<StatusInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var code = RawDataToStatusCode.Change(await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_DeviceStatusCode(), token).ConfigureAwait(false));
            var type = RawDataToStatusType.Change(await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_DeviceStatusType(), token).ConfigureAwait(false));
            var supplies = await _BrInfoMaintenancePrinterMibCommand.QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            return new StatusInformation(code, _LocalStatusMessage.GetMessage(code), type, _BrInfoMaintenancePrinterMibCommand.SuppiesMethod, supplies);
        }

        public IBrInfoMaintenancePrinterMibCommand GetBrInfoMaintenancePrinterMibCommand()
        {
            return _BrInfoMaintenancePrinterMibCommand;
        }

        public ILocalStatusMessage GetLocalStatusMessage()
        {
            return _LocalStatusMessage;
        }
    }
}
