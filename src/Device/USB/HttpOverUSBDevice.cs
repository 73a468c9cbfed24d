/*
 * Reads the status, supply and subscription data of a USB-connected device through an HTTP-to-USB
 * bridge. Each query asks the bridge client for the device's URL by vendor and product ID, then
 * fetches MIB values over HTTP and decodes their hex strings. QueryStatus reads the status MIBs
 * first and then calls GetSupplyInfoViaHttp. That method fills _orderList with the cartridges
 * ordered by marker colorant while the list is empty, and later calls reuse it. Firmware versions
 * come from a PJL command, and the scan-count, fax-memory and secure-function-lock queries throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.DeviceInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Command.MIBCommand.FaxMemoryInformationMIB;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.SupplyMethod;
using static Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB.BrOIDs;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.FirmwareInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.SubscInfo;
using Norvirex.AppDevKit.Query2.Device.ScanCountInfo;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.LibraryInterface;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;
using Norvirex.Common.DeviceControl;
using HttpToUsbBridgeClient;
using static HttpToUsbBridgeClient.BridgeClient;

namespace Norvirex.AppDevKit.Query2.Device.USB
{
    /// <summary>
    /// IDevice implementation for a device reached only through the bridge; a new bridge client
    /// wrapper is made for each URL lookup.
    /// </summary>
    internal class HttpOverUSBDevice : IDevice, IDisposable
    {
        /// <summary>
        /// The culture chooses the language of the offline message built in QueryStatus, and the
        /// connection info's vendor and product IDs select the device on the bridge.
        /// </summary>
        public HttpOverUSBDevice(Norvirex.AppDevKit.Common.DeviceInfo deviceInfo, CultureInfo culture, CancellationToken? token)
        {
            this.deviceInfo = deviceInfo;
            this.culture = culture;
            this.token = token;
            _orderList = new List<SuppliesBaseInformation>();
        }

        private Norvirex.AppDevKit.Common.DeviceInfo deviceInfo;
        private CultureInfo culture;
        private CancellationToken? token;

        /// <summary>
        ///     IDevice.DeviceInformation
        /// </summary>
        public DeviceInformation DeviceInformation { get; }

        public async
            Task<SubscInformation
            > QuerySubscInfo(
                CancellationToken? token = null)
        {
            // Returns null when the bridge gives no URL, when the HTTP reply is not OK, or when
            // the reply lacks this MIB.
            var brinfoSubscCapabiltyMib = new OID_BrInfoSubscCapability().Mib;

            // The helper throws HttpOverUSBBridgeException if the bridge itself is unreachable, so
            // only device-side failures reach the empty-URL check.
            var url = GetDeviceUrlViaHttpOverUSBBridge().url;
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            var mibList = new List<BrMIB>
            {
                brinfoSubscCapabiltyMib,
            };

            token?.ThrowIfCancellationRequested();
            var (list, code) = await MibViaHttpClient.GetMibsAsync(url.Replace("http://", ""), mibList).ConfigureAwait(false);

            if (code != HttpStatusCode.OK)
            {
                return null;
            }

            // Matching by Equals rather than by position means the order of the reply does not
            // matter here.
            foreach (var (mib, hexString) in list)
            {
                if (Equals(brinfoSubscCapabiltyMib, mib))
                {
                    // The bytes are null if the hex text is malformed, and they are passed on as
                    // they are.
                    return new SubscInformation(ConvertBytesFromHEXString(hexString));
                }
            }

            return null;
        }

        (ResultCode resultCode, string url) GetDeviceUrlViaHttpOverUSBBridge()
        {
            var httpOverUsbBridgeClient = new BridgeClientWrapper();

            // Failing to reach the bridge is the only case that throws; any device-lookup failure
            // is returned as its code with an empty URL.
            var clientConnectToBridgeResultCode = httpOverUsbBridgeClient.CanConnectToBridge();
            if (clientConnectToBridgeResultCode != ResultCode.Success)
                throw new HttpOverUSBBridgeException(
                    $"client can't connect to bridge [{clientConnectToBridgeResultCode}]");

            // IDs are formatted as four lowercase hex digits, so a vendor ID of 1234 becomes
            // "04d2".
            var (bridgeConnectToDeviceResultCode, url) = httpOverUsbBridgeClient.GetDeviceUrl(
                deviceInfo.ConnectionInfo.VendorID.ToString("x04"),
                deviceInfo.ConnectionInfo.ProductID.ToString("x04"),
                "");

            if (bridgeConnectToDeviceResultCode != ResultCode.Success)
                return (bridgeConnectToDeviceResultCode, String.Empty);

            return (bridgeConnectToDeviceResultCode, url);
        }

        /// <summary>
        /// Advertises only GetStatus, so callers that check this list will not ask for the other
        /// queries.
        /// </summary>
        public IEnumerable<QueryParam> QueryCapabilities => new List<QueryParam> {QueryParam.GetStatus};

        /// <summary>
        /// Reads the firmware versions through the bridge.
        /// </summary>
        public async Task<FirmwareInformation> QueryFirmwareInformation(CancellationToken? token = null)
        {
            // Delegates to the PJL firmware command with the same vendor and product IDs, passing
            // the caller's token through.
            return await new Communication.Command.PJLCommand.FirmVersionPJL.FirmVersionPJLCommand()
                .QueryByHttpOverUSB(deviceInfo.ConnectionInfo.VendorID, deviceInfo.ConnectionInfo.ProductID, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Not offered through the bridge, as QueryCapabilities says.
        /// </summary>
        public Task<List<ScanCountInformation>> QueryScanCount(CancellationToken? token = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not offered through the bridge, as QueryCapabilities says.
        /// </summary>
        public Task<FaxMemoryInformation> QueryFaxMemoryInformation(CancellationToken? token = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not offered through the bridge, as QueryCapabilities says.
        /// </summary>
        public Task<Communication.Command.MIBCommand.SecureFunctionLockMIB.SecureFucntionLockInformation> QuerySecureFunctionLockInformation(CancellationToken? token = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// There is nothing to release, because the bridge client wrapper is local to each lookup.
        /// </summary>
        public void Dispose()
        {
        }

        public async
            Task<StatusInformation
            > QueryStatus(
                CancellationToken? token = null)
        {
            var statusCodeMib = new OID_DeviceStatusCode().Mib;
            var statusTypeMib = new OID_DeviceStatusType().Mib;
            var brinfoAlertStatusDescriptionMib = new OID_BrInfoAlertStatusDescription().Mib;
            var prtAlertDescriptionMib = new OID_PrtAlertDescription().Mib;
            var brInfoSupplyTypeMib = new OID_BrInfoSupplyType().Mib;

            var localStatusMessage = new LocalStatusMessage(DeviceType.Printer, culture);

            // Prepared before contacting the bridge so that every offline path below can return
            // it.
            var offlineMessage = localStatusMessage.GetMessage(StatusInformation.OFFLINE_StatusCode);
            var (resultCode, url) = GetDeviceUrlViaHttpOverUSBBridge();

            if (resultCode != ResultCode.Success)
            {
                // A missing, busy or unusable device is reported as offline status, while any
                // other failure code throws.
                if (resultCode == ResultCode.ERROR_DEVICE_NOT_FOUND ||
                    resultCode == ResultCode.ERROR_BUSY ||
                    resultCode == ResultCode.ERROR_IS_UNUSABLE)
                    return StatusInformation.CreateOfflineStatus(offlineMessage);

                throw new HttpOverUSBBridgeException($"bridge can connect to device [{resultCode}]");
            }

            // All five status MIBs are fetched in one HTTP request.
            var mibList = new List<BrMIB>
            {
                statusCodeMib,
                statusTypeMib,
                brinfoAlertStatusDescriptionMib,
                prtAlertDescriptionMib,
                brInfoSupplyTypeMib,
            };

            token?.ThrowIfCancellationRequested();
            var (list, code) = await MibViaHttpClient.GetMibsAsync(url.Replace("http://", ""), mibList).ConfigureAwait(false);

            if (code != HttpStatusCode.OK)
            {
                // A failed HTTP request is reported as offline rather than thrown.
                return StatusInformation.CreateOfflineStatus(offlineMessage);
            }

            // These defaults stand when a MIB is missing from the reply.
            var statusCode = 0;
            var statusType = StatusType.System;
            var brInfoAlertDescription = string.Empty;
            var prtAlertDescription = string.Empty;
            var supplyType = SuppliesMethodType.Unknown;
            foreach (var (mib, hexString) in list)
            {
                if (Equals(statusCodeMib, mib))
                {
                    // The value text is parsed as a decimal integer, not hex-decoded; on failure
                    // int.TryParse sets statusCode to 0.
                    int.TryParse(hexString, out statusCode);
                    continue;
                }

                if (Equals(statusTypeMib, mib))
                {
                    // Accepts an enum name or numeric text, and on failure Enum.TryParse sets
                    // statusType to the enum's zero value, not to System.
                    Enum.TryParse(hexString, out statusType);
                    continue;
                }

                if (Equals(brinfoAlertStatusDescriptionMib, mib))
                {
                    brInfoAlertDescription = ConvertUTF8StringFromHEXString(hexString);
                    continue;
                }

                if (Equals(prtAlertDescriptionMib, mib))
                {
                    prtAlertDescription = ConvertUTF8StringFromHEXString(hexString);
                    continue;
                }

                if (Equals(brInfoSupplyTypeMib, mib))
                {
                    supplyType = new SuppliesMethodTypeParser().Parse(hexString);
                    continue;
                }
            }

            // An empty vendor alert description, including a missing one, falls back to the
            // printer alert description.
            if (brInfoAlertDescription == string.Empty)
            {
                brInfoAlertDescription = prtAlertDescription;
            }

            // The supply list may be null, for Unknown or Tank supply types or on any fetch
            // failure, and is passed to StatusInformation as it is.
            var supplyStatusList = await GetSupplyInfoViaHttp(url, supplyType).ConfigureAwait(false);

            return new StatusInformation(statusCode, brInfoAlertDescription, statusType, supplyType, supplyStatusList);
        }

        async
            Task<List<ISupplyStatus>> GetSupplyInfoViaHttp(
                string url,
                SuppliesMethodType supplyType)
        {
            var baseMibList = new List<BrMIB>();
            switch (supplyType)
            {
                // Unknown and Tank devices get no supply list and no second HTTP request.
                case SuppliesMethodType.Unknown:
                case SuppliesMethodType.Tank:
                    return null;
                case SuppliesMethodType.Cartridge:
                case SuppliesMethodType.SimpleCartridge:
                default:
                {
                    // Every other supply type requests these four MIBs at positions 0 to 3;
                    // position 2 holds the function capabilities.
                    baseMibList = new List<BrMIB>
                        {
                            new OID_BrInfoManintenance()?.Mib, // index 0
                            new OID_BrInfoManintenance2()?.Mib, // 1
                            new OID_BrFuncCapability()?.Mib, // 2
                            new OID_BrInfoMaintenance3().Mib,
                        };
                    break;
                }
            }

            // This is always 4 here, and it is the position where the order-building MIBs begin.
            var maintenanceInfoNumber = baseMibList.Count;

            //supply list for cache supply type
            if (_orderList != null && _orderList.Count() == 0)
            {
                // While the cache is empty, twelve MIBs are appended: cartridge numbers at 4–7,
                // cartridge colors at 8–11 and marker colorants at 12–15, making 16 in all.
                // Otherwise only the first four are sent.
                var cartridgeNumberMibs = Enumerable.Range(1, 4)
                    .Select(index => new OID_SupplyCartridgeNumber(index)?.Mib);
                baseMibList.AddRange(cartridgeNumberMibs);

                var cartridgeColorMibs = Enumerable.Range(1, 4).Select(index => new OID_SupplyCartridgeColor(index)?.Mib);
                baseMibList.AddRange(cartridgeColorMibs);

                var markerColorantList = Enumerable.Range(1, 4).Select(index => new OID_PrtMarkerColorant(index)?.Mib);
                baseMibList.AddRange(markerColorantList);
            }

            // maintenanceInfo + cartridge number + colorants no + marker colorants
            var (tupleList, code) =
                await MibViaHttpClient.GetMibsAsync(url.Replace("http://", ""), baseMibList).ConfigureAwait(false);

            if (code != HttpStatusCode.OK)
            {
                return null;
            }

            // A reply with fewer values than requested is treated as a failure.
            if (tupleList?.Count() < baseMibList?.Count())
            {
                return null;
            }

            // First throws InvalidOperationException if no tuple carries the capability MIB.
            var brFuncTuple =
                tupleList.First(
                    r =>
                        (r.mib)
                        .Equals(new OID_BrFuncCapability().Mib));

            var functionCapabilities = new DeviceFunctionCapabilitiesParser()
                .Parse(ConvertUTF8StringFromHEXString(brFuncTuple.hexString)).ToArray();

            // The positional indexing below assumes the reply lists values in request order.
            var dataTuples = tupleList.ToArray();

            if (_orderList.Count == 0)
            {
                var supplyList = new List<SuppliesBaseInformation>();

                // Reads positions 4–7 for names and the matching 8–11 for colors; a color value of
                // "2" at position 9 makes the cartridge named at position 5 YellowInkToner.
                for (var supplyIndex = maintenanceInfoNumber; supplyIndex - maintenanceInfoNumber < 4; supplyIndex++)
                {
                    // Trailing NUL characters from the fixed-size field are trimmed off the name.
                    var cartridgeName = ConvertUTF8StringFromHEXString(dataTuples[supplyIndex].hexString)
                        .TrimEnd(new char[] {'\0'});
                    var supplyDetailedType = SuppliesDetailedType.Unknown;
                    if (int.TryParse(dataTuples[supplyIndex + 4].hexString, out var cartridgeColor))
                    {
                        switch (cartridgeColor)
                        {
                            case 1:
                                supplyDetailedType = SuppliesDetailedType.BlackInkToner;
                                break;
                            case 2:
                                supplyDetailedType = SuppliesDetailedType.YellowInkToner;
                                break;
                            case 3:
                                supplyDetailedType = SuppliesDetailedType.MagentaInkToner;
                                break;
                            case 4:
                                supplyDetailedType = SuppliesDetailedType.CyanInkToner;
                                break;
                        }
                    }

                    // Cartridges whose color text is not 1 to 4 are left out of supplyList.
                    if (supplyDetailedType != SuppliesDetailedType.Unknown)
                    {
                        supplyList.Add(new SuppliesBaseInformation(SuppliesType.Ink_Toner, supplyDetailedType, supplyType,
                            cartridgeName));
                    }
                }

                // Walks the marker colorants at positions 12–15 and stops at the first empty
                // entry. Each colorant is mapped to a detailed type, and the cartridge with that
                // type is appended. If the colorants map to black and then cyan, _orderList holds
                // the black cartridge and then the cyan one.
                for (var supplyIndex = maintenanceInfoNumber + 8; supplyIndex - (maintenanceInfoNumber + 8) < 4; supplyIndex++)
                {
                    var detailedTypeString = dataTuples[supplyIndex].hexString;
                    if (string.IsNullOrEmpty(detailedTypeString))
                    {
                        break;
                    }

                    var supplyDetailedType = String2SupplyDetailedType.Change(ConvertUTF8StringFromHEXString(detailedTypeString));
                    // FirstOrDefault adds null when no cartridge has that type; those entries are
                    // removed just below.
                    _orderList.Add(supplyList.FirstOrDefault(
                        s => { return s.DetailedType == supplyDetailedType; }));
                }
                // If nothing matched, the list stays empty and the next call rebuilds it with the
                // full sixteen-MIB request.
                _orderList.RemoveAll(s => s == null);
            }

            // Only an exact count is accepted, so a reply with more values than requested also
            // returns null.
            if (tupleList.Count() == baseMibList.Count)
            {
                var isSupportLifePageCount = functionCapabilities.Any(f =>
                    f == DeviceFunctionCapability.LifePageCountFunction);
                // The parser gets the cached order, the life-page-count flag, and maintenance
                // blocks 0, 1 and 3, skipping the capability string at position 2.
                return new BrInfoMaintenanceParser()
                    .Parse(
                        _orderList, isSupportLifePageCount,
                        new List<byte[]>
                            {
                                ConvertBytesFromHEXString(dataTuples[0].hexString), // maintenance
                                ConvertBytesFromHEXString(dataTuples[1].hexString), // maintenance2
                                ConvertBytesFromHEXString(dataTuples[3].hexString), // maintenance3
                            });
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        ///     Convert hex string to byte[]
        /// </summary>
        byte[] ConvertBytesFromHEXString(string hexString)
        {
            try
            {
                // When the text contains "0x" anywhere, its first two characters are dropped,
                // which strips a leading "0x" prefix.
                var trimmedString = hexString.Contains("0x") ? hexString.Substring("0x".Length) : hexString;
                // Each even offset yields one byte from two hex digits, so "0x1F0A" gives {0x1F,
                // 0x0A} and an empty string gives an empty array.
                return
                    Enumerable.Range(0, trimmedString.Length)
                        .Where(c => c % 2 == 0)
                        .Select(c => Convert.ToByte(trimmedString.Substring(c, 2), 16)).ToArray();
            }
            catch (Exception)
            {
                // Null input, non-hex digits, or an odd digit count (the last Substring runs past
                // the end) all return null.
                return null;
            }
        }

        string ConvertUTF8StringFromHEXString(string hexString)
        {
            try
            {
                // "4142" decodes to "AB"; when the byte conversion returns null, GetString throws
                // and the catch applies.
                return System.Text.Encoding.UTF8.GetString(ConvertBytesFromHEXString(hexString));
            }
            catch
            {
                // On failure the raw hex text is returned unchanged, so callers get a string
                // rather than null.
                return hexString;
            }
        }

        /// <summary>
        /// Cartridge order shared by all calls on this instance; while it is non-empty, supply
        /// queries request only the four base MIBs.
        /// </summary>
        private readonly List<SuppliesBaseInformation> _orderList;
    }
}
