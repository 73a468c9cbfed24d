/*
 * Wraps a connected device in a service that queries its status and firmware and maps the results
 * to SDK types. Instances come only from the static factories, which pick a network, USB printer
 * or document scanner connection from a discovered device record, an IP address or a Windows
 * printer name. The service owns the device and releases it on Dispose or finalization. Every
 * public method converts any exception to QuerySdkServiceException before it leaves.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.SDK
{
    public class QuerySdkService : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Private so a device is always opened through one of the Create factories; the service
        /// takes ownership of the device passed in.
        /// </summary>
        private QuerySdkService(Device.IDevice device)
        {
            _Device = device;
        }

        #endregion

        #region Querymethods.

        /// <summary>
        /// A null token is passed straight to the device; any failure, including cancellation, is
        /// rethrown as QuerySdkServiceException with the matching error type.
        /// </summary>
        public async Task<SdkDeviceStatusInformation> QueryStatusInformationAsync(CancellationToken? token = null)
        {
            try
            {
                var statusInfo = await _Device.QueryStatus(token).ConfigureAwait(false);
                return statusInfo.ToSdkDeviceStatusInformation();
            }
            catch (Exception e)
            {
                // Convert To SdkException.
                throw e.ToQuerySdkServiceException();
            }
        }

        /// <summary>
        /// Follows the same pattern as the status query: await the device, convert the result, and
        /// map any exception to the SDK exception type.
        /// </summary>
        public async Task<SdkDeviceFirmwareInformation> QueryFirmwareInformationAsync(CancellationToken? token = null)
        {
            try
            {
                var firmwareInfo = await _Device.QueryFirmwareInformation(token).ConfigureAwait(false);
                return firmwareInfo.ToDeviceFirmwareInformation();
            }
            catch (Exception e)
            {
                // Convert To SdkException.
                throw e.ToQuerySdkServiceException();
            }
        }

        #endregion

        private Device.IDevice _Device { get; }

        #region Implements IDisposable

        /// <summary>
        /// The disposing flag is not consulted, so the device is released the same way from Dispose
        /// and from the finalizer. disposedValue makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                _Device?.Dispose();

                disposedValue = true;
            }
        }

        ~QuerySdkService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Finalization is suppressed after the device is released, so the finalizer never runs
        /// Dispose(false) a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposedValue = false;


        #endregion

        #region CreateStatic

        /// <summary>
        /// Picks the connection by the device record: IPv4Network goes by IP address; otherwise a
        /// DocumentScanner goes over WinUSB using ID strings such as "VID_1a2b"/"PID_00c3"; any
        /// other USB device is matched to a Windows printer by vendor ID, product ID and serial
        /// number. That last path returns null, not an exception, when no printer matches.
        /// </summary>
        public static async Task<QuerySdkService> CreateQuerySdkServiceAsync(QuerySdkDeviceInformation deviceInfo, CancellationToken? token = null)
        {
            try
            {
                return deviceInfo.ConnectionInfo.Interface == ConnectionType.IPv4Network
                    ? await CreateQuerySdkServiceByIPAddressAsync(deviceInfo.ConnectionInfo.IPAddress, token).ConfigureAwait(false)
                    : deviceInfo.Category == QuerySdkDeviceInformation.DeviceCategory.DocumentScanner
                    ? await CreateQuerySdkServiceForDocumentScannerAsync(deviceInfo.ConnectionInfo.GetVendorIDString(), deviceInfo.ConnectionInfo.GetProductIDString(), token).ConfigureAwait(false)
                    : await CreateQuerySdkServicByPrinterNameForUSBAsync(deviceInfo, token).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Convert To SdkException.
                throw e.ToQuerySdkServiceException();
            }
        }

        /// <summary>
        /// The address string is parsed by BrIPAddress.Create before any connection is made, so a
        /// malformed address fails here and is reported as FailedToCommunicate.
        /// </summary>
        public static async Task<QuerySdkService> CreateQuerySdkServiceByIPAddressAsync(string ipAddress, CancellationToken? token = null)
        {
            try
            {
                var factory = new Communication.Common.Factory.Network.BrNetworkClientFactory();
                var address = Communication.Network.Connection.Real.BrIPAddress.Create(ipAddress);
                return new QuerySdkService(await Device.Network.NetworkDeviceCreater.CreateDeviceAsync(factory, address, null, token).ConfigureAwait(false));
            }
            catch (Exception e)
            {
                // Convert To SdkException.
                throw e.ToQuerySdkServiceException();
            }
        }
        /// <summary>
        /// Resolves the printer's port: a network port reconnects by its destination address, and a
        /// USB port opens the printer by name. Any other port kind returns null without throwing.
        /// An unknown printer name raises FailedToCommunicate with an empty message.
        /// </summary>
        public static async Task<QuerySdkService> CreateQuerySdkServiceByPrinterNameAsync(string printerName, CancellationToken? token = null)
        {
            try
            {
                var enumerator  = new Query2.ETC.OS.Win.PrinterDriverInformationEnumerator();
                var info        = enumerator.GetWindowsPrinterInformation(printerName);

                if (info == null) throw new QuerySdkServiceException(QuerySDKErrorType.FailedToCommunicate, "");

                return info.Port is Query2.ETC.OS.Win.Port.NetworkPort
                    ? await CreateQuerySdkServiceByIPAddressAsync(info.Port.Destination, token).ConfigureAwait(false)
                    : info.Port is Query2.ETC.OS.Win.Port.USBPort
                    ? await CreateQuerySdkServicByPrinterNameForUSBAsync(printerName, token).ConfigureAwait(false)
                    : null;
            }
            catch (Exception e)
            {
                // Convert To SdkException.
                throw e.ToQuerySdkServiceException();
            }
        }
        /// <summary>
        /// Has no handler of its own; its only caller, CreateQuerySdkServiceAsync, converts its
        /// exceptions.
        /// </summary>
        private static async Task<QuerySdkService> CreateQuerySdkServiceForDocumentScannerAsync(string vendorID, string productID, CancellationToken? token = null)
        {
            return new QuerySdkService(
                await Device.USB.USBDeviceCreater.CreateDocumentScannerDeviceAsync(
                        vendorID,
                        productID,
                        Device.USB.ScannerWinUSBGuids.BrDSModelWinUSBGuid,
                        token: token).ConfigureAwait(false)
            );
        }

        private static async Task<QuerySdkService> CreateQuerySdkServicByPrinterNameForUSBAsync(string printerName, CancellationToken? token = null)
        {
            try
            {
                return new QuerySdkService(await Device.USB.USBDeviceCreater.CreatePrinterDeviceAsync(printerName, token: token).ConfigureAwait(false));
            }
            catch (Exception e)
            {
                // Convert To SdkException.
                throw e.ToQuerySdkServiceException();
            }
        }

        /// <summary>
        /// Not async. It returns a completed task holding null when no installed printer matches
        /// the device, and otherwise hands the resolved name to the string overload.
        /// </summary>
        private static  Task<QuerySdkService>   CreateQuerySdkServicByPrinterNameForUSBAsync(QuerySdkDeviceInformation deviceInfo, CancellationToken? token = null)
        {
            var enumerator  = new Query2.ETC.OS.Win.PrinterDriverInformationEnumerator();
            var printerName = enumerator.GetPrinterName(
                                                deviceInfo.ConnectionInfo.VendorID, 
                                                deviceInfo.ConnectionInfo.ProductID, 
                                                deviceInfo.SerialNumber);

            if (printerName == null) return Task.FromResult<QuerySdkService>(null);

            return CreateQuerySdkServicByPrinterNameForUSBAsync(printerName, token);
        }
        #endregion
    }
}
