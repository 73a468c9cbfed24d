/*
 * Builds a StatusInformation over SNMP from four sequential steps: status code, status type,
 * message text and supplies. The message step is virtual. V2 looks the code up in the injected
 * local message table. V3 overrides that step to read the device's own text and passes null for
 * the table. IsSupported tells whether a device answers that text at all, which decides whether V3
 * can be used.
 */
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
    /// Status over SNMP for devices without their own status text: the text is the local message
    /// for the status code. The supplies come from the injected maintenance command.
    /// </summary>
    public class StatusInformationMibCommand_V2 : IStatusInformationMibCommand
    {
        /// <summary>
        /// Supplies the supply list and its method type for each status result.
        /// </summary>
        private readonly IBrInfoMaintenancePrinterMibCommand _BrInfoMaintenancePrinterMibCommand;
        /// <summary>
        /// Null for V3, which never reads it.
        /// </summary>
        private readonly ILocalStatusMessage _LocalStatusMessage;

        public StatusInformationMibCommand_V2(IBrInfoMaintenancePrinterMibCommand brInfoMaintenancePrinterMibCommand, ILocalStatusMessage localStatusMessage)
        {
            _BrInfoMaintenancePrinterMibCommand = brInfoMaintenancePrinterMibCommand;
            _LocalStatusMessage = localStatusMessage;
        }

        public async Task<StatusInformation> QueryAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            // The code is read first because the message step needs it.
            var code = RawDataToStatusCode.Change(await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_DeviceStatusCode(), token).ConfigureAwait(false));
            var type = RawDataToStatusType.Change(await new SingleMibCommand().SendAsync(factory, ipAddress, new OID_DeviceStatusType(), token).ConfigureAwait(false));
            // V2 uses the code here, while V3 ignores it and sends its own request.
            var message = await QueryMessageAsync(code, factory, ipAddress, token).ConfigureAwait(false);
            var supplies = await _BrInfoMaintenancePrinterMibCommand.QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            // The supply method type comes from the maintenance command, not from the device
            // reply.
            return new StatusInformation(code, message, type, _BrInfoMaintenancePrinterMibCommand.SuppiesMethod, supplies);
        }

        /// <summary>
        /// The text shown for the status code.
        /// </summary>
        protected virtual Task<string> QueryMessageAsync(int code, IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token)
        {
            // Dereferences _LocalStatusMessage, so any subclass passing null to the constructor
            // has to override this method, as V3 does.
            return Task.FromResult(_LocalStatusMessage.GetMessage(code));
        }

        public IBrInfoMaintenancePrinterMibCommand GetBrInfoMaintenancePrinterMibCommand()
        {
            return _BrInfoMaintenancePrinterMibCommand;
        }

        /// <summary>
        /// Returns null for a V3 instance.
        /// </summary>
        public ILocalStatusMessage GetLocalStatusMessage()
        {
            return _LocalStatusMessage;
        }
    }

    /// <summary>
    /// Status over SNMP with the device's own status text, so without a local status message.
    /// </summary>
    public class StatusInformationMibCommand_V3 : StatusInformationMibCommand_V2
    {
        public StatusInformationMibCommand_V3(IBrInfoMaintenancePrinterMibCommand brInfoMaintenancePrinterMibCommand)
            : base(brInfoMaintenancePrinterMibCommand, null)
        {
        }

        /// <summary>
        /// The device supports this version when it answers its alert status text.
        /// </summary>
        public async Task<bool> IsSupported(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token = null)
        {
            var oid = new OID_BrInfoAlertStatusDescription();
            // Any value counts as supported. No reply, or a v2c "no such object", reads as null
            // and therefore as unsupported.
            return await new SingleMibCommand().SendAsync(factory, ipAddress, oid, token).ConfigureAwait(false) != null;
        }

        protected override Task<string> QueryMessageAsync(int code, IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CancellationToken? token)
        {
            // The code is not used; the text comes from a separate SNMP request.
            return new StatusMessageMibCommand().QueryAsync(factory, ipAddress, token);
        }
    }
}
