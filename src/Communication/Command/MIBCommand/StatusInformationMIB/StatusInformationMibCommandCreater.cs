/*
 * Builds status-information MIB commands for a device, either live over the network or rebuilt
 * from a serializable snapshot. CreateAsync first prepares the shared info-maintenance command,
 * then asks the device whether the V3 command is supported and falls back to V2 otherwise.
 * CreateSerializableObject records the concrete class name plus the nested pieces. Create reads
 * that name back to pick which rebuild path to follow, so the two must stay paired: a snapshot can
 * only be restored if its ClassName equals the short type name of V3 or V2.
 */
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Communication.Command.Common.Message;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB.BrInfoMaintenanceMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceFunctionCapabilityMIB;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;
using Norvirex.AppDevKit.Common;

namespace Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB
{
    public class StatusInformationMibCommandCreater
    {    
        public static async Task<IStatusInformationMibCommand> CreateAsync(
                            IBrNetworkClientFactory factory,
                            IBrIPAddress ipAddress,
                            DeviceInformation deviceInformation,
                            CultureInfo culture = null,
                            CancellationToken? token = null)
        {
            // The info-maintenance command is built once and handed to whichever version is chosen
            // below, so V3 or V2 wraps this same instance.
            var infoMaintenaceMibCommand = await BrInfoMaintenaceMibCommandCreater.CreateAsync(   deviceInformation.SupplyBaseInformationList,
                                                                                                  deviceInformation.IsEnableDisplayLifePageCount,
                                                                                                  deviceInformation.SuppliesMethod,
                                                                                                  factory,
                                                                                                  ipAddress,
                                                                                                  token).ConfigureAwait(false);
            var functionCapabilityMibCommand = new DeviceFucntionCapabilityMibCommand();
            await functionCapabilityMibCommand.QueryAsync(factory, ipAddress, token).ConfigureAwait(false);

            // Built before the version is known; only the V2 fallback receives it, while V3 is
            // constructed without it.
            var localStatusMessageManager = new LocalStatusMessage(deviceInformation.DeviceType, culture);

            var info = new StatusInformationMibCommand_V3(infoMaintenaceMibCommand);
            IStatusInformationMibCommand cmd = info;
            // V3 is tried first and queries the device itself; on false the V3 instance is dropped
            // and V2 is returned instead. An exception from the probe reaches the caller, since
            // nothing here catches it.
            if(!await info.IsSupported(factory, ipAddress, token).ConfigureAwait(false))
            {
                cmd = new StatusInformationMibCommand_V2(infoMaintenaceMibCommand, localStatusMessageManager);
            }
            return cmd;
        }
        public static StatusInformationMibCommandSerializableObject CreateSerializableObject(IStatusInformationMibCommand command)
        {
            var brMibSerializable = BrInfoMaintenaceMibCommandCreater.CreateSerializableObject(command.GetBrInfoMaintenancePrinterMibCommand());

            // Left null when the command has no local status message; otherwise only the class
            // name, device type and culture are kept, which is what
            // CreateStatusInformationMibCommandV2 needs to rebuild it.
            var localStatusMessageSerializableObject = command.GetLocalStatusMessage()==null ? null : new LocalStatusMessageSerializableObject()
                                                                                                      {
                                                                                                          ClassName = command.GetLocalStatusMessage().GetType().Name,
                                                                                                          DeviceType = command.GetLocalStatusMessage().DeviceType,
                                                                                                          CultureInfo = command.GetLocalStatusMessage().Culture
                                                                                                      };
            return new StatusInformationMibCommandSerializableObject()
            {
                ClassName = command.GetType().Name,
                BrInfoMaintenaceMibSerializableObject = brMibSerializable,
                LocalStatusMessageSerializableObject = localStatusMessageSerializableObject
            };
        }
        public static IStatusInformationMibCommand Create(StatusInformationMibCommandSerializableObject obj)
        {
            // Matching is by exact short type name; any other value, including a null ClassName,
            // falls through and returns null rather than throwing.
            if (obj.ClassName == typeof(StatusInformationMibCommand_V3).Name)
            {
                return CreateStatusInformationMibCommandV3(obj);
            }
            else if (obj.ClassName == typeof(StatusInformationMibCommand_V2).Name)
            {
                return CreateStatusInformationMibCommandV2(obj);
            }
            return null;
        }
        private static StatusInformationMibCommand_V3 CreateStatusInformationMibCommandV3(StatusInformationMibCommandSerializableObject obj)
        {
            var brMibCommand = BrInfoMaintenaceMibCommandCreater.Create(obj.BrInfoMaintenaceMibSerializableObject);
            return new StatusInformationMibCommand_V3(brMibCommand);
        }

        private static StatusInformationMibCommand_V2 CreateStatusInformationMibCommandV2(StatusInformationMibCommandSerializableObject obj)
        {
            var brMibCommand = BrInfoMaintenaceMibCommandCreater.Create(obj.BrInfoMaintenaceMibSerializableObject);
            // Rebuilds the local status message from the stored device type and culture; this path
            // dereferences LocalStatusMessageSerializableObject, so a V2 snapshot must include it.
            var localStatusMessageManager = new LocalStatusMessage(obj.LocalStatusMessageSerializableObject.DeviceType, obj.LocalStatusMessageSerializableObject.CultureInfo);
            return new StatusInformationMibCommand_V2(brMibCommand, localStatusMessageManager);
        }
    }
}
