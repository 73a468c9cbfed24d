using System;
using System.Linq;
using System.Net;

namespace Norvirex.AppDevKit.Query2.ETC.OS.Win.Port
{
    /// <summary>
    /// A printer port as Windows names it.
    /// </summary>
    public class WindowsPort : IPort
    {
        public WindowsPort(string name, PortType type, string destination)
        {
            Name = name;
            Type = type;
            Destination = destination;
        }

        public string Name { get; }

        public PortType Type { get; }

        /// <summary>
        /// What the port leads to; null when that is not a device address.
        /// </summary>
        public string Destination { get; }
    }

    /// <summary>
    /// A USB printer port.
    /// </summary>
    public class USBPort : WindowsPort
    {
        public USBPort(string name) : base(name, PortType.USB, null)
        {
        }
    }

    /// <summary>
    /// A TCP/IP printer port; its destination is the IP address or node name it carries.
    /// </summary>
    public class NetworkPort : WindowsPort
    {
        public NetworkPort(string name, string destination) : base(name, PortType.NET, destination)
        {
        }
    }

    /// <summary>
    /// Turns a port name into the port it names.
    /// </summary>
    public static class PortGetter
    {
        private const string IPPortPrefix = "IP_";

        /// <summary>
        /// A name starting with "USB" is a USB port. A TCP/IP port carries its destination, with or
        /// without the "IP_" prefix: an IP address, or a node name (a host name without a colon,
        /// which sets it apart from local ports such as "LPT1:" or "FILE:"). Anything else is
        /// another kind of port.
        /// </summary>
        public static IPort Get(string portName)
        {
            if (portName.StartsWith("USB", StringComparison.OrdinalIgnoreCase))
            {
                return new USBPort(portName);
            }

            var destination = portName.StartsWith(IPPortPrefix, StringComparison.OrdinalIgnoreCase) ? portName.Substring(IPPortPrefix.Length) : portName;
            if (IPAddress.TryParse(destination, out _)
                || (destination.Length > 0 && destination.All(c => char.IsLetterOrDigit(c) || c == '-' || c == '.')
                    && !destination.StartsWith("LPT", StringComparison.OrdinalIgnoreCase)
                    && !destination.StartsWith("COM", StringComparison.OrdinalIgnoreCase)))
            {
                return new NetworkPort(portName, destination);
            }
            return new WindowsPort(portName, PortType.ETC, null);
        }
    }
}
