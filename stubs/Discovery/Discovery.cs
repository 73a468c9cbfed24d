// Stand-in for the outside Norvirex.AppDevKit.Discovery library: the search for devices that
// DiscoveryDevice runs. Only the members that the Query2 library calls.
//
// No broadcast search is made here. A network search instead asks each address named by the setting
// QUERY2_DISCOVERY_ADDRESSES (IPv4 literals separated by commas or semicolons; unset or empty: no
// address) over SNMP for its model name, serial number, print engine type and scan support, and
// reports each address that answers, once per search. An address that gives no answer (500 ms, two
// tries) is not reported. The setting is read at each Start.
//
// A USB search reports each attached USB device once: those on the USB ports of the Windows
// printers' settings file (stubs/Win32, QUERY2_PRINTERS_FILE), with the vendor ID, product ID and
// serial number of the port. Its model name, category and functions are asked as on the network, of
// the device at the USB link's address (stubs/Usb, QUERY2_USB_DEVICE_ADDRESS); a device that does not
// answer is not reported.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using brml04Wrapper;
using Norvirex.AppDevKit.Common;
using Norvirex.Common.DeviceControl;
using Norvirex.Platform.Win32;

namespace Norvirex.AppDevKit.Discovery
{
    /// <summary>
    /// How the search for one device ended.
    /// </summary>
    public enum DiscoveryState
    {
        /// <summary>
        /// The device was found and described.
        /// </summary>
        Success,
    }

    /// <summary>
    /// The outcome reported with each device.
    /// </summary>
    public class DiscoveryResult
    {
        /// <summary>
        /// How the search for the device ended.
        /// </summary>
        public DiscoveryState State { get; set; }
    }

    /// <summary>
    /// What to search for.
    /// </summary>
    public class DiscoverCondition
    {
        /// <summary>
        /// The interfaces to search on: Ethernet (the network) and Usb.
        /// </summary>
        public List<ConnectionType> ConnectionTypes { get; set; } = new List<ConnectionType>();
    }

    /// <summary>
    /// Receives the devices that a search finds.
    /// </summary>
    public interface DeviceDiscoverCallback
    {
        /// <summary>
        /// Called once for each device found, on a thread of the search.
        /// </summary>
        void DeviceDiscoverCallback(DiscoveryResult result, DeviceInfo device);
    }

    /// <summary>
    /// Searches for devices and reports them to a callback.
    /// </summary>
    public class Discovery
    {
        /// <summary>
        /// Name of the setting that lists the addresses a network search asks.
        /// </summary>
        private const string AddressesSettingName = "QUERY2_DISCOVERY_ADDRESSES";

        /// <summary>
        /// Wait for each SNMP reply, in milliseconds.
        /// </summary>
        private const int SnmpTimeout = 500;

        /// <summary>
        /// Number of tries of each SNMP request.
        /// </summary>
        private const int SnmpTryCount = 2;

        private const string OID_ModelName = "1.3.6.1.2.1.25.3.2.1.3.1";
        private const string OID_SerialNumber = "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.1.0";
        private const string OID_PrintEngineType = "1.3.6.1.2.1.43.10.2.1.2.1.1";
        private const string OID_ScanSupport = "1.3.6.1.4.1.2435.2.3.9.2.101.3.11.1.0";

        /// <summary>
        /// Request-id of the last SNMP request sent.
        /// </summary>
        private static int _RequestId;

        /// <summary>
        /// Held while a device is reported and while the search is stopped, so no report follows Stop.
        /// </summary>
        private readonly object _Lock = new object();

        /// <summary>
        /// Number of the current search; Start and Stop each change it, which ends an earlier search.
        /// </summary>
        private volatile int _Run;

        /// <summary>
        /// Starts a search in the background.
        /// </summary>
        /// <param name="condition">the interfaces to search on</param>
        /// <param name="callback">receives each device found</param>
        /// <param name="reserved">passed as false by the caller; this stand-in does not use it</param>
        /// <returns>a task that ends when every address and USB device has been asked or the search is stopped; an
        /// exception thrown by the callback ends the search and the task with it</returns>
        public Task Start(DiscoverCondition condition, DeviceDiscoverCallback callback, bool reserved)
        {
            int run;
            lock (_Lock)
            {
                run = ++_Run;
            }

            List<Func<DeviceInfo>> searches = new List<Func<DeviceInfo>>();
            if (condition.ConnectionTypes.Contains(ConnectionType.Ethernet))
            {
                searches.AddRange(ReadAddresses().Select(address => (Func<DeviceInfo>)(() => Describe(address))));
            }
            if (condition.ConnectionTypes.Contains(ConnectionType.Usb))
            {
                searches.AddRange(PrinterListFile.ReadUsbDevices().Select(port => (Func<DeviceInfo>)(() => DescribeUsb(port))));
            }
            return Task.Run(() => Search(searches, callback, run));
        }

        /// <summary>
        /// Stops the search. When this returns, the callback is not called again; a report already
        /// under way is finished first.
        /// </summary>
        public void Stop()
        {
            lock (_Lock)
            {
                _Run++;
            }
        }

        private void Search(List<Func<DeviceInfo>> searches, DeviceDiscoverCallback callback, int run)
        {
            foreach (Func<DeviceInfo> describe in searches)
            {
                if (run != _Run)
                {
                    return;
                }

                DeviceInfo device = describe();
                if (device == null)
                {
                    continue;
                }

                lock (_Lock)
                {
                    if (run != _Run)
                    {
                        return;
                    }

                    callback.DeviceDiscoverCallback(new DiscoveryResult { State = DiscoveryState.Success }, device);
                }
            }
        }

        /// <summary>
        /// The addresses named by the setting, in order, without repeats and without entries that
        /// are not IPv4 literals.
        /// </summary>
        private static List<string> ReadAddresses()
        {
            string setting = Environment.GetEnvironmentVariable(AddressesSettingName) ?? string.Empty;
            return setting.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Where(entry => IPAddress.TryParse(entry, out IPAddress ip) && ip.AddressFamily == AddressFamily.InterNetwork)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Asks the device at the address for its description.
        /// </summary>
        /// <returns>the description, or null when the device does not answer</returns>
        private static DeviceInfo Describe(string address)
        {
            using (BrNetworkSnmpClient client = new BrNetworkSnmpClient())
            {
                if (!client.Connect(address))
                {
                    return null;
                }

                BrSnmpResult model = Get(client, OID_ModelName);
                if (model.State == BrSnmpResult.SnmpState.NoResponse)
                {
                    return null;
                }

                int? engineType = GetInteger(client, OID_PrintEngineType);
                bool scan = GetInteger(client, OID_ScanSupport) == 1;

                DeviceInfo device = new DeviceInfo
                {
                    ModelName = GetString(model),
                    SerialNumber = GetString(Get(client, OID_SerialNumber)),
                    Category = ToCategory(engineType, scan),
                };
                device.ConnectionInfo.Interface = ConnectionType.Ethernet;
                device.ConnectionInfo.IPAddress = address;
                if (engineType.HasValue)
                {
                    device.SupportedFunctions.Add(SupportFunction.Print);
                }
                if (scan)
                {
                    device.SupportedFunctions.Add(SupportFunction.Scan);
                }
                return device;
            }
        }

        /// <summary>
        /// Asks the device at the USB link's address for its description, as attached at the USB port.
        /// </summary>
        /// <returns>the description, or null when the device does not answer</returns>
        private static DeviceInfo DescribeUsb(PrinterListEntry port)
        {
            DeviceInfo device = Describe(UsbCommunication.GetDeviceAddress());
            if (device != null)
            {
                device.SerialNumber = port.SerialNumber;
                device.ConnectionInfo = new DeviceConnectionInfo
                {
                    Interface = ConnectionType.Usb,
                    VendorID = port.VendorID,
                    ProductID = port.ProductID,
                };
            }
            return device;
        }

        /// <summary>
        /// The category from the print engine type (Printer MIB prtMarkerMarkTech) and scan support.
        /// </summary>
        private static DeviceCategory ToCategory(int? engineType, bool scan)
        {
            switch (engineType)
            {
                case 3:
                case 4:
                    return DeviceCategory.LaserOrLED;
                case 12:
                    return DeviceCategory.Inkjet;
                case null:
                    return scan ? DeviceCategory.DocumentScanner : DeviceCategory.Unknown;
                default:
                    return DeviceCategory.Unknown;
            }
        }

        private static BrSnmpResult Get(BrNetworkSnmpClient client, string oid)
        {
            BrSnmpRequest request = new BrSnmpRequest(
                BrAsn1ProtocolDataUnit.Function.Get, Interlocked.Increment(ref _RequestId), 0, "public");
            request.AddVarbind(new BrMIB(oid));
            return client.RequestGet(request, SnmpTimeout, SnmpTryCount);
        }

        private static string GetString(BrSnmpResult result)
        {
            return result.State == BrSnmpResult.SnmpState.Success && result.Results.Count == 1
                ? (result.Results[0].Value as BrAsn1OctetString)?.GetStringValue()
                : null;
        }

        private static int? GetInteger(BrNetworkSnmpClient client, string oid)
        {
            BrSnmpResult result = Get(client, oid);
            return result.State == BrSnmpResult.SnmpState.Success && result.Results.Count == 1
                ? (result.Results[0].Value as BrAsn1Integer)?.GetValue()
                : null;
        }
    }
}
