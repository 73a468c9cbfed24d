using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.ScanCountMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.StatusInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real;

namespace Norvirex.AppDevKit.Query2.Device.Network
{
    /// <summary>
    /// Creates the network devices: asks the device which commands fit it, and saves and rebuilds
    /// a device without asking it again.
    /// </summary>
    public static class NetworkDeviceCreater
    {
        /// <summary>
        /// Reads the device information, then picks the status, scan-count and fax-memory commands
        /// that the device supports.
        /// </summary>
        public static async Task<NetworkDevice> CreateDeviceAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress, CultureInfo culture = null, CancellationToken? token = null)
        {
            var deviceInformation = await new DeviceInformationMibCommand().QueryAsync(factory, ipAddress, token).ConfigureAwait(false);
            var statusCommand = await StatusInformationMibCommandCreater.CreateAsync(factory, ipAddress, deviceInformation, culture, token).ConfigureAwait(false);
            var scanCountCommand = await ScanCountMibCommandCreater.CreateAsync(factory, ipAddress, token).ConfigureAwait(false);
            var faxMemoryCommand = await FaxMemoryInformationMibCommandCreater.CreateAsync(factory, ipAddress, token).ConfigureAwait(false);
            return new NetworkDevice(factory, ipAddress, deviceInformation, statusCommand, scanCountCommand, faxMemoryCommand);
        }

        /// <summary>
        /// Creates the device for firmware, diagnosis and clock sync; nothing is asked of the
        /// device here.
        /// </summary>
        public static ISimpleDevice CreateSimpleDeviceAsync(IBrNetworkClientFactory factory, IBrIPAddress ipAddress)
        {
            return new SimpleNetworkDevice(factory, ipAddress);
        }

        /// <summary>
        /// Saves what the device was created with.
        /// </summary>
        public static SerializableObject CreateSerializableObject(NetworkDevice device)
        {
            return new NetworkDeviceDeviceSerializableObject
            {
                Destination = device.IPAddress.GetIPAddressString(),
                DeviceInformation = device.DeviceInformation,
                StatusInformationMibCommand = StatusInformationMibCommandCreater.CreateSerializableObject(device.GetStatusInformationMibCommand()),
                ScanCountMIB = ScanCountMibCommandCreater.CreateSerializableObject(device.GetScanCountMibCommand()),
                FaxMemoryInformationMIB = FaxMemoryInformationMibCommandCreater.CreateSerializableObject(device.GetFaxMemoryInformationMibCommand()),
                CommunicationTimeout = device.CommunicationTimeout,
            };
        }

        /// <summary>
        /// Rebuilds a saved device without asking the device.
        /// </summary>
        public static IDevice Create(IBrNetworkClientFactory factory, NetworkDeviceDeviceSerializableObject obj)
        {
            return new NetworkDevice(
                factory,
                BrIPAddress.Create(obj.Destination),
                obj.DeviceInformation,
                StatusInformationMibCommandCreater.Create(obj.StatusInformationMibCommand),
                ScanCountMibCommandCreater.Create(obj.ScanCountMIB),
                FaxMemoryInformationMibCommandCreater.Create(obj.FaxMemoryInformationMIB));
        }
    }
}
