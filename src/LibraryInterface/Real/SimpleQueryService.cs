/*
 * Wraps an ISimpleDevice and forwards firmware, diagnosis and clock-setting requests to it,
 * returning the device's task as is. Three static factories choose the device: a network device
 * from an address string, a USB printer by printer name with VID and PID, or a WinUSB scanner by
 * VID, PID and an optional interface GUID. These factories have no try/catch, so any exception
 * raised while building the device reaches the caller directly.
 */
using System;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.Device;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.Communication.Common.Factory.Network;
using Norvirex.AppDevKit.Query2.Communication.Network.Connection.Real;
using Norvirex.AppDevKit.Query2.Device.Network;
using System.Threading;
using Norvirex.AppDevKit.Query2.Device.USB;
using Norvirex.AppDevKit.Query2.LibraryInterface.ETC.Diagnosis;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.Real
{
    public class SimpleQueryService : ISimpleQueryService
    {
        //-------------------------------------------------------------------------------------------------------
        //Initializer
        //-------------------------------------------------------------------------------------------------------
        public static ISimpleQueryService CreateService(
            string destination,
            TimeSpan? connectionTimeout = null
        )
        {
            // The factory carries the connection timeout, passing a null value on unchanged.
            // BrIPAddress.Create turns the destination string into an address before any device is
            // made.
            var factory = new BrNetworkClientFactory(connectionTimeout);
            var address = BrIPAddress.Create(destination);

            return new SimpleQueryService(
                NetworkDeviceCreater.CreateSimpleDeviceAsync(factory, address)
            );
        }

        /// <summary>
        /// printerName, vid, pid and the timeout go unchanged to
        /// USBDeviceCreater.CreateSimplePrinterDevice.
        /// </summary>
        public static ISimpleQueryService CreateServiceForUsbDevice(
            string printerName,
            int vid,
            int pid,
            TimeSpan? connectionTimeout = null
        )
        {
            return new SimpleQueryService(
                USBDeviceCreater.CreateSimplePrinterDevice(printerName, vid, pid, connectionTimeout)
            );
        }

        /// <summary>
        /// A null guid is passed through to CreateSimpleScannerDevice as is.
        /// </summary>
        public static ISimpleQueryService CreateServiceForWinUsbDevice(
                int vid,
                int pid,
                Guid? guid = null,
                TimeSpan? connectionTimeout = null
        )
        {
            return new SimpleQueryService(
                USBDeviceCreater.CreateSimpleScannerDevice(vid, pid, guid, connectionTimeout)
            );
        }

        /// <summary>
        /// Internal, so code outside the assembly obtains instances only through the static
        /// factories.
        /// </summary>
        internal SimpleQueryService(ISimpleDevice device)
        {
            Device = device;
        }
        //-------------------------------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------------------------------
        //Method Functions
        //-------------------------------------------------------------------------------------------------------
        public Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null) => Device.QueryFirmwareInformation(token);

        /// <summary>
        /// Returns the device's diagnosis task without awaiting or wrapping it, so its exceptions
        /// surface to the caller.
        /// </summary>
        public Task<DiagnosisData> QueryDiagnosisInformation(CancellationToken? token = null) => Device.QueryDiagnosisInformation(token);

        /// <summary>
        /// Disposing the service forwards to the wrapped device's Dispose.
        /// </summary>
        public void Dispose() => Device.Dispose();

        /// <summary>
        /// The Task&lt;bool&gt; from the device is returned as is.
        /// </summary>
        public Task<bool> SetCurrentTime(CancellationToken? token = null) => Device.SetCurrentTime(token);
        //-------------------------------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------------------------------
        //Property
        //-------------------------------------------------------------------------------------------------------
        private ISimpleDevice Device { get; }
        //-------------------------------------------------------------------------------------------------------
    }
}
