/*
 * Builds USB device objects by opening a PJL communication over USB through a factory, querying
 * the device, and handing the communication and the answers to the device object. If any query
 * throws, the communication is disposed before the exception is passed on. The HTTP-over-USB path
 * only constructs its device object and opens nothing here. Saving keeps the factory data, device
 * information, status command state and timeout, and Create builds a device from that state
 * without sending any query. Every path that opens a communication goes through
 * CreateCommunication.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.ModelInfoPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.StatusInformationPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.USB;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.Real;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;

namespace Norvirex.AppDevKit.Query2.Device.USB
{
    /// <summary>
    /// Creates the USB devices: a printer by its Windows printer name, a document scanner by its
    /// vendor and product ID, a device behind the HTTP-over-USB bridge; and saves and rebuilds a
    /// USB device without asking it again.
    /// </summary>
    public static class USBDeviceCreater
    {
        public static async Task<IDevice> CreatePrinterDeviceAsync(string printerName, CultureInfo culture = null, TimeSpan? connectionTimeout = null, CancellationToken? token = null)
        {
            var factoryData = new BrUsbClilentFactoryData(printerName);
            var communication = CreateCommunication(factoryData, connectionTimeout);
            try
            {
                // The status query comes first because ToDeviceInformation below needs its
                // life-page-count flag and supply method type.
                var statusCommand = await new StatusInformationPJLCommadCreater().CreateAsync(communication, culture, token).ConfigureAwait(false);
                var modelInfo = await new ModelInfoPJLCommand().QueryAsyncIfQuestionReturnedThenLaserModel(communication, token).ConfigureAwait(false);
                var deviceInformation = modelInfo.ToDeviceInformation(statusCommand.IsEnableDisplyaLifePageCount, statusCommand.SupplyMethodType);
                return new USBDevice(factoryData, communication, deviceInformation, statusCommand);
            }
            catch
            {
                // The communication is disposed here because the caller never receives it when
                // creation fails; the bare throw keeps the original exception and stack trace.
                communication.Dispose();
                throw;
            }
        }

        public static Task<IDevice> CreateDocumentScannerDeviceAsync(int vid, int pid, Guid guid, CultureInfo culture = null, TimeSpan? connectionTimeout = null, CancellationToken? token = null)
        {
            // The x4 format gives four lower-case hex digits, zero-padded, so vid 0x4F9 becomes
            // "VID_04f9" and pid 0x42 becomes "PID_0042".
            return CreateDocumentScannerDeviceAsync($"VID_{vid:x4}", $"PID_{pid:x4}", guid, culture, connectionTimeout, token);
        }

        /// <param name="vendorID">The vendor as "VID_xxxx".</param>
        /// <param name="productID">The product as "PID_xxxx".</param>
        public static async Task<IDevice> CreateDocumentScannerDeviceAsync(string vendorID, string productID, Guid guid, CultureInfo culture = null, TimeSpan? connectionTimeout = null, CancellationToken? token = null)
        {
            var factoryData = new BrUsbClilentFactoryData(vendorID, productID, guid);
            var communication = CreateCommunication(factoryData, connectionTimeout);
            try
            {
                var statusCommand = await new StatusInformationPJLCommadCreater().CreateForDocumentScannerAsync(communication, culture, token).ConfigureAwait(false);
                // A scanner gets fixed scanner device information instead of model details queried
                // from the device.
                return new USBDevice(factoryData, communication, DeviceInformation.CreateScannerDeviceInformation(), statusCommand);
            }
            catch
            {
                communication.Dispose();
                throw;
            }
        }

        public static Task<IDevice> CreateHttpOverUSBDeviceAsync(Norvirex.AppDevKit.Common.DeviceInfo deviceInfo, CultureInfo culture = null, TimeSpan? connectionTimeout = null, CancellationToken? token = null)
        {
            // The device is returned as an already completed task, so nothing is awaited in this
            // method.
            return Task.FromResult<IDevice>(new HttpOverUSBDevice(deviceInfo, culture, token));
        }

        public static ISimpleDevice CreateSimplePrinterDevice(string printerName, int vid, int pid, TimeSpan? connectionTimeout = null)
        {
            // The communication is opened by printer name alone, and no query is sent to the
            // device.
            return new SimpleUSBDevice(CreateCommunication(new BrUsbClilentFactoryData(printerName), connectionTimeout));
        }

        /// <param name="guid">The WinUSB interface; null means the one of the current scanner models.</param>
        public static ISimpleDevice CreateSimpleScannerDevice(int vid, int pid, Guid? guid, TimeSpan? connectionTimeout = null)
        {
            // A null guid falls back to ScannerWinUSBGuids.FitModelWinUSBGuid; the IDs are
            // formatted as in CreateDocumentScannerDeviceAsync.
            var factoryData = new BrUsbClilentFactoryData($"VID_{vid:x4}", $"PID_{pid:x4}", guid ?? ScannerWinUSBGuids.FitModelWinUSBGuid);
            return new SimpleUSBDevice(CreateCommunication(factoryData, connectionTimeout));
        }

        /// <summary>
        /// Saves what the device was created with.
        /// </summary>
        public static SerializableObject CreateSerializableObject(USBDevice device)
        {
            return new USBDeviceDeviceSerializableObject
            {
                Destination = device.FactoryData.PrinterName,
                VenderName = device.FactoryData.VenderName,
                ProductName = device.FactoryData.ProductName,
                Guid = device.FactoryData.Guid,
                DeviceInformation = device.DeviceInformation,
                StatusInformationPJLCommand = new StatusInformationPJLCommadCreater().CreateSerializableObject(device.StatusInformationPJLCommand),
                CommunicationTimeout = device.CommunicationTimeout,
            };
        }

        /// <summary>
        /// Rebuilds a saved device without asking the device.
        /// </summary>
        public static IDevice Create(USBDeviceDeviceSerializableObject obj)
        {
            // A null VenderName marks a device that was created by printer name, so Destination is
            // used. Otherwise the saved vendor, product and guid rebuild scanner-style factory
            // data.
            var factoryData = obj.VenderName == null
                ? new BrUsbClilentFactoryData(obj.Destination)
                : new BrUsbClilentFactoryData(obj.VenderName, obj.ProductName, obj.Guid);
            // A new communication is opened with the saved timeout. The status command is restored
            // from its saved form rather than queried again.
            return new USBDevice(
                factoryData,
                CreateCommunication(factoryData, obj.CommunicationTimeout),
                obj.DeviceInformation,
                new StatusInformationPJLCommadCreater().Create(obj.StatusInformationPJLCommand));
        }

        private static UsbCommunicationByPJL CreateCommunication(BrUsbClilentFactoryData factoryData, TimeSpan? connectionTimeout)
        {
            // The USB communication produced by the factory is wrapped in a PJL communication that
            // uses the given timeout.
            return new UsbCommunicationByPJL(new BrUsbClientFactory(factoryData).GetUsbCommunication(), null, connectionTimeout);
        }
    }
}
