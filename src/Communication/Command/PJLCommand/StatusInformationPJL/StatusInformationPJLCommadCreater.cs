/*
 * Builds the status-information command object that fits a PJL-connected device, choosing it by
 * probing which PJL queries the device answers, and converts such objects to and from a
 * data-contract form. CreateAsync first probes model info, then reads function capabilities, which
 * decide whether life page count and supply method are queried at all. The model's supply order,
 * the maintenance probe and the device-status probe then fix the constructor arguments and pick V2
 * or V3. A probe counts as "unsupported" only on a parse failure, a timeout or a question-error
 * result; any other failure escapes to the caller. CreateSerializableObject records the runtime
 * class name, and Create uses that name to rebuild the same concrete type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DeviceFuncCapabilityPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.ModelInfoPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrDevStatusOnPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.BrInfoMaintenancePJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.LifePageCountPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.SupplyMethodPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL.UStatusOnPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.ModelInfo;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;

namespace Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL
{
    public class StatusInformationPJLCommadCreater
    {
        public async Task<IStatusInformationPJLCommand> CreateAsync(
            ICommunicationByPJL communication,
            CultureInfo culture = null,
            CancellationToken? token = null)
        {
            // Model info is probed first because everything after it depends on that response; if
            // the device does not answer, a V2 command is returned with supply querying off, a
            // null supply list (so supply queries later yield an empty list) and printer-type
            // messages.
            if (! await IsSupportedModelInfoPJLCommandAsync(communication, token).ConfigureAwait(false))
            {
                var locarlStatusMessage = new LocalStatusMessage(DeviceType.Printer, culture);
                return new StatusInformationPJLCommandV2(false, null, locarlStatusMessage);
            }

            // The capability list gates the two optional queries below, so devices that do not
            // advertise a function are never sent its command.
            var funcCapabilities = await new DeviceFuncCapabilityPJLCommand()
                .QueryAsync(communication, token).ConfigureAwait(false);

            bool lifePageCountIsEnable = false;
            if (funcCapabilities.Any(c => c == DeviceFunctionCapability.LifePageCountFunction)) 
            {
                // Stays false unless the device lists the life page count capability and its own
                // query then reports display as enabled.
                lifePageCountIsEnable = await new LifePageCountPJLCommand().QueryIsEnableDisplayLifePageCountAsync(communication, token).ConfigureAwait(false);
            }

            SuppliesMethodType supplyMethod;
            if (funcCapabilities.Any(c => c == DeviceFunctionCapability.SupplyMethodType))
            { 
                supplyMethod = await new SupplyMethodPJLCommand().QueryAsync(communication, token).ConfigureAwait(false);
            }
            else 
            {
                // Unknown is still passed to ToSupplyBaseInformation below, so the supply list is
                // built even when the method cannot be read.
                supplyMethod = SuppliesMethodType.Unknown;
            }

            // Model info is queried again here because the probe above discards its response; the
            // device type used for messages comes from this reply rather than defaulting to
            // printer.
            var modelInfo = await new ModelInfoPJLCommand().QueryAsync(communication, token).ConfigureAwait(false);
            var orderOfSupplies = modelInfo.OrderOfSupply.ToSupplyBaseInformation(supplyMethod).ToList();
            var localStatusMessage = new LocalStatusMessage(modelInfo.DeviceType, culture);

            // Must run after orderOfSupplies is built because the probe command is constructed
            // from that list; it always probes with life page display off.
            bool isSupportedBrMaintenancePJLCommand = await IsSupportedBrMaintenancePJLCommandAsync(communication, orderOfSupplies, token).ConfigureAwait(false);

            IStatusInformationPJLCommand returnValue;

            // A device that answers the device-status query gets V3, which takes no local status
            // message; otherwise V2 carries the localized messages built above.
            if (!await IsSupportedBrDevStatusOnPJLCommandAsync(communication, token).ConfigureAwait(false))
            {
                returnValue = new StatusInformationPJLCommandV2(
                    isSupportedBrMaintenancePJLCommand,
                    orderOfSupplies,
                    localStatusMessage,
                    lifePageCountIsEnable,
                    supplyMethod
                    );
            }
            else
            {
                returnValue = new StatusInformationPJLCommandV3(
                    isSupportedBrMaintenancePJLCommand,
                    orderOfSupplies,
                    lifePageCountIsEnable,
                    supplyMethod
                    );
            }

            return returnValue;
        }

        /// <summary>
        /// Skips model info, capabilities and supply probing entirely; only the USTATUS query
        /// decides whether a scanner command can be made.
        /// </summary>
        public async Task<IStatusInformationPJLCommand> CreateForDocumentScannerAsync(
            ICommunicationByPJL communication,
            CultureInfo culture = null,
            CancellationToken? token = null)
        {
            var locarlStatusMessage = new LocalStatusMessage(DeviceType.DocumentScanner, culture);

            if (! await IsSupportedUStatusOnPJLCommandAsync(communication, token).ConfigureAwait(false))
            {
                // A plain Exception, not a PJL exception, so callers cannot tell this case apart
                // by exception type.
                throw new Exception($"The specified device does not support status acquisition.");
            }

            // Unlike the printer fallback, the supply list here is empty rather than null; both
            // lead QuerySuppliesAsync to return no supplies, but the serialized object keeps the
            // difference.
            return new StatusInformationPJLCommandV2(false, new List<SuppliesBaseInformation> { }, locarlStatusMessage);
        }

        public StatusInformationPJLCommandSerializableObject CreateSerializableObject(IStatusInformationPJLCommand command)
        {
            // Stays null when the command exposes no message (the base implementation returns
            // null), which Create relies on only for V3.
            LocalStatusMessageSerializableObject localStatus = command.GetLocalStatusMessage() == null ? null : new LocalStatusMessageSerializableObject
            {
                ClassName = command.GetLocalStatusMessage().GetType().Name,
                DeviceType = command.GetLocalStatusMessage().DeviceType,
                CultureInfo = command.GetLocalStatusMessage().Culture,
            };

            // ClassName is the runtime type name, the key Create later compares against;
            // IsSupportedQuerySupplies is stored under the maintenance-command name.
            return new StatusInformationPJLCommandSerializableObject
            {
                ClassName = command.GetType().Name,
                OrderOfSuppliesList = command.SupplyBaseInformationList,
                IsSupportedBrMaintenancePJLCommand = command.IsSupportedQuerySupplies,
                IsEnableDisplyaLifePageCount = command.IsEnableDisplyaLifePageCount,
                SupplyMethodType = command.SupplyMethodType,
                LocalStatusMessageSerializableObject = localStatus
            };
        }

        /// <summary>
        /// Rebuilds a command from its class name: V3 from the flags and supply list, V2
        /// additionally from the saved device type and culture; any other name returns null.
        /// </summary>
        public IStatusInformationPJLCommand Create(StatusInformationPJLCommandSerializableObject obj)
        {
            if (obj.ClassName == $"{nameof(StatusInformationPJLCommandV3)}")
            {
                return new StatusInformationPJLCommandV3(
                    obj.IsSupportedBrMaintenancePJLCommand,
                    obj.OrderOfSuppliesList,
                    obj.IsEnableDisplyaLifePageCount,
                    obj.SupplyMethodType
                    );
            }

            if (obj.ClassName == $"{nameof(StatusInformationPJLCommandV2)}")
            {
                var localMessage = new LocalStatusMessage(
                    obj.LocalStatusMessageSerializableObject.DeviceType,
                    obj.LocalStatusMessageSerializableObject.CultureInfo
                );

                return new StatusInformationPJLCommandV2(
                    obj.IsSupportedBrMaintenancePJLCommand,
                    obj.OrderOfSuppliesList,
                    localMessage,
                    obj.IsEnableDisplyaLifePageCount,
                    obj.SupplyMethodType);
            }

            return null;
        }

        /// <summary>
        /// Sends the command and discards the reply; reaching the end of the query without an
        /// exception is all "supported" means here.
        /// </summary>
        private async Task<bool> IsSupportedPJLCommandAsync(IPJLCommand pjlCommand, ICommunicationByPJL communication, CancellationToken? token = null)
        {
            try
            {
                await pjlCommand.QueryAsyncRawData(communication, token).ConfigureAwait(false);
                return true;
            }
            catch (CommandResponceParseException)
            {
                return false;
            }
            catch (PJLCommandException e)
            when (e.Result == BrCommunicationResult.ErrorTimeout || e.Result == BrCommunicationResult.Error_Qustion)
            {
                return false;
            }
        }

        private Task<bool> IsSupportedModelInfoPJLCommandAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            return IsSupportedPJLCommandAsync(new ModelInfoPJLCommand(), communication, token);
        }

        private Task<bool> IsSupportedBrMaintenancePJLCommandAsync(
            ICommunicationByPJL communication,
            List<SuppliesBaseInformation> orderOfSupply,
            CancellationToken? token = null)
        {
            // The probe passes false for life page display regardless of what the device reported.
            return IsSupportedPJLCommandAsync(new NotifyBrMaintenancePJLCommand(orderOfSupply, false), communication, token);
        }

        private Task<bool> IsSupportedBrDevStatusOnPJLCommandAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            return IsSupportedPJLCommandAsync(new BrDevStatusOnPJLCommand(), communication, token);
        }

        private Task<bool> IsSupportedUStatusOnPJLCommandAsync(ICommunicationByPJL communication, CancellationToken? token = null)
        {
            return IsSupportedPJLCommandAsync(new UStatusOnPJLCommand(), communication, token);
        }
    }

    /// <summary>
    /// Data-contract snapshot of a status-information command; ClassName selects which concrete
    /// type Create rebuilds, and the other members map one-to-one onto constructor arguments.
    /// </summary>
    [DataContract]
    public class StatusInformationPJLCommandSerializableObject : Norvirex.AppDevKit.Common.SerializableObject
    {
        [DataMember]
        public string ClassName { get; set; }

        [DataMember]
        public bool IsSupportedBrMaintenancePJLCommand { get; set; }

        [DataMember]
        public bool IsEnableDisplyaLifePageCount { get; set; }

        [DataMember]
        public SuppliesMethodType SupplyMethodType { get; set; }

        [DataMember]
        public List<SuppliesBaseInformation> OrderOfSuppliesList { get; set; }

        [DataMember]
        public LocalStatusMessageSerializableObject LocalStatusMessageSerializableObject { get; set; }
    }
}
