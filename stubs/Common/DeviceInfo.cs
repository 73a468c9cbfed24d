// Stand-in for the outside Norvirex.AppDevKit.Common library: the description of a device that a
// caller (or device discovery) hands to the Query2 library. Only the members that the library calls.
using System.Collections.Generic;

namespace Norvirex.AppDevKit.Common
{
    /// <summary>
    /// The interface through which a device is connected. Network, Ethernet and TCPIP name the
    /// same interface in different callers, so they carry one value.
    /// </summary>
    public enum ConnectionType
    {
        Network = 0,
        Ethernet = Network,
        TCPIP = Network,
        Usb = 1,
    }

    /// <summary>
    /// A function that a device offers.
    /// </summary>
    public enum SupportFunction
    {
        Print,
        Scan,
        USBDeviceViaMFPBridge,
        OWDR,
    }

    /// <summary>
    /// The kind of a device.
    /// </summary>
    public enum DeviceCategory
    {
        Unknown,
        Printer,
        Fax,
        Scanner,
        DocumentScanner,
        LaserOrLED,
        Inkjet,
    }

    /// <summary>
    /// How a device is reached.
    /// </summary>
    public class DeviceConnectionInfo
    {
        /// <summary>
        /// The interface.
        /// </summary>
        public ConnectionType Interface { get; set; }

        /// <summary>
        /// IP address of a network device.
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Node name of a network device.
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// USB vendor ID.
        /// </summary>
        public int VendorID { get; set; }

        /// <summary>
        /// USB product ID.
        /// </summary>
        public int ProductID { get; set; }
    }

    /// <summary>
    /// A device as a caller or the discovery describes it.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// How the device is reached.
        /// </summary>
        public DeviceConnectionInfo ConnectionInfo { get; set; } = new DeviceConnectionInfo();

        /// <summary>
        /// The kind of device.
        /// </summary>
        public DeviceCategory Category { get; set; }

        /// <summary>
        /// Model name.
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// Serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// The functions the device offers.
        /// </summary>
        public List<SupportFunction> SupportedFunctions { get; set; } = new List<SupportFunction>();
    }
}
