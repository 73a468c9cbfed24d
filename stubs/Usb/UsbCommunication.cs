// Stand-in for the brml04Wrapper USB library: its USB link to a printer (by Windows printer name)
// or to a WinUSB device (by vendor and product name). No USB device can be had here, so each PJL
// command is carried to the printer stand-in over TCP port 9100 instead, framed as on the network
// path (ESC%-12345X<command>\r\nESC%-12345X\r\n), and the device's replies are handed back as a
// USB read would: one whole reply (ending in form feed 0x0C) per read, never two, and an empty read
// after a short wait when no reply is pending.
//
// Only attached devices open: those on the USB ports of the Windows printers' settings file
// (stubs/Win32, QUERY2_PRINTERS_FILE). A printer name opens when the file lists that printer on a
// USB port; a vendor and product name opens when a listed USB port has that vendor and product ID
// (hex, case ignored). Anything else fails to open as a device that cannot be reached.
//
// Setting: QUERY2_USB_DEVICE_ADDRESS, the address of the printer stand-in (default 127.0.0.1). It
// and the printers' file are read at each Open, and every attached device reaches that same address.
//
// Like a real USB port the device is exclusive within the process: while one UsbCommunication has
// a device open (same printer name, or same vendor and product name; case is ignored), Open on
// another returns ErrorExcludedByOtherCommunication until the first is closed.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Norvirex.Platform.Win32;

namespace brml04Wrapper
{
    /// <summary>
    /// A USB link to one device, carried over TCP to the printer stand-in.
    /// </summary>
    public class UsbCommunication
    {
        /// <summary>
        /// Name of the setting that holds the printer stand-in's address.
        /// </summary>
        private const string AddressSettingName = "QUERY2_USB_DEVICE_ADDRESS";

        /// <summary>
        /// TCP port of the printer stand-in's PJL listener.
        /// </summary>
        private const int PjlPort = 9100;

        /// <summary>
        /// Longest time a read waits for a reply before it comes back empty.
        /// </summary>
        private const int ReplyWaitMilliseconds = 200;

        /// <summary>
        /// Byte that ends every reply of the device (form feed).
        /// </summary>
        private const byte ReplyEnd = 0x0C;

        /// <summary>
        /// Universal Exit Language sequence that frames a PJL command.
        /// </summary>
        private const string Uel = "\x1B%-12345X";

        /// <summary>
        /// Devices open in this process, by device key.
        /// </summary>
        private static readonly HashSet<string> OpenedDevices = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Bytes read from the device that are not handed back yet.
        /// </summary>
        private readonly List<byte> _Received = new List<byte>();

        /// <summary>
        /// Guards the link against use from several threads.
        /// </summary>
        private readonly object _Lock = new object();

        /// <summary>
        /// The device this link opens.
        /// </summary>
        private readonly string _DeviceKey;

        /// <summary>
        /// Whether the device is attached now.
        /// </summary>
        private readonly Func<bool> _IsAttached;

        /// <summary>
        /// Connection to the printer stand-in; null while closed.
        /// </summary>
        private Socket _Socket;

        /// <summary>
        /// Whether the device has ended the connection.
        /// </summary>
        private bool _IsEndedByDevice;

        /// <summary>
        /// Initializes a link to the device of a Windows printer.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <param name="isLowPriority">Low-priority flag (no effect in this stand-in).</param>
        public UsbCommunication(string printerName, bool isLowPriority)
        {
            _DeviceKey = "printer:" + printerName;
            _IsAttached = () => PrinterListFile.Find(printerName)?.IsUsb == true;
        }

        /// <summary>
        /// Initializes a link to a WinUSB device.
        /// </summary>
        /// <param name="venderName">Vendor name, e.g. "VID_04F9".</param>
        /// <param name="productName">Product name, e.g. "PID_0042".</param>
        /// <param name="guid">Device interface GUID (no effect in this stand-in).</param>
        /// <param name="isLowPriority">Low-priority flag (no effect in this stand-in).</param>
        public UsbCommunication(string venderName, string productName, Guid guid, bool isLowPriority)
        {
            _DeviceKey = "winusb:" + venderName + "/" + productName;
            _IsAttached = () => PrinterListFile.ReadUsbDevices().Any(device =>
                string.Equals(venderName, $"VID_{device.VendorID:X4}", StringComparison.OrdinalIgnoreCase)
                && string.Equals(productName, $"PID_{device.ProductID:X4}", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Opens the link. Opening an open link does nothing.
        /// </summary>
        /// <returns>NoError; ErrorExcludedByOtherCommunication when another link has the device open;
        /// Error_FailedCommunication when the device is not attached or cannot be reached.</returns>
        public UsbCommunicationResult Open()
        {
            lock (_Lock)
            {
                if (_Socket != null)
                {
                    return UsbCommunicationResult.NoError;
                }

                if (!_IsAttached())
                {
                    return UsbCommunicationResult.Error_FailedCommunication;
                }

                lock (OpenedDevices)
                {
                    if (!OpenedDevices.Add(_DeviceKey))
                    {
                        return UsbCommunicationResult.ErrorExcludedByOtherCommunication;
                    }
                }

                var socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    socket.Connect(GetDeviceAddress(), PjlPort);
                }
                catch (SocketException)
                {
                    socket.Dispose();
                    ReleaseDevice();
                    return UsbCommunicationResult.Error_FailedCommunication;
                }

                _Socket = socket;
                _Received.Clear();
                _IsEndedByDevice = false;
                return UsbCommunicationResult.NoError;
            }
        }

        /// <summary>
        /// Closes the link and frees the device for other links. Closing a closed link does nothing.
        /// </summary>
        public void Close()
        {
            lock (_Lock)
            {
                if (_Socket == null)
                {
                    return;
                }

                _Socket.Dispose();
                _Socket = null;
                _Received.Clear();
                ReleaseDevice();
            }
        }

        /// <summary>
        /// Sends one PJL command to the device, framed with UEL. It does not wait for a reply.
        /// </summary>
        /// <param name="pjl">The bare command, e.g. "@PJL INFO BRFIRMWARE".</param>
        /// <returns>NoError; ErrorClosedState when the link is not open; Error_FailedCommunication when
        /// the command cannot be written.</returns>
        public UsbCommunicationResult SendPJL(string pjl)
        {
            lock (_Lock)
            {
                if (_Socket == null)
                {
                    return UsbCommunicationResult.ErrorClosedState;
                }

                var bytes = Encoding.ASCII.GetBytes(Uel + pjl + "\r\n" + Uel + "\r\n");
                try
                {
                    _Socket.Send(bytes);
                }
                catch (SocketException)
                {
                    return UsbCommunicationResult.Error_FailedCommunication;
                }
                return UsbCommunicationResult.NoError;
            }
        }

        /// <summary>
        /// Reads the next whole reply of the device (up to and including its form feed). When no whole
        /// reply arrives within a short wait, the read comes back empty and any partial reply is kept
        /// for a later read.
        /// </summary>
        /// <param name="timeoutMilliseconds">Longest wait in milliseconds; this stand-in waits at most 200 ms of it.</param>
        /// <returns>The reply, or an empty result; ErrorClosedState when the link is not open;
        /// Error_FailedCommunication when the device has ended the connection and no whole reply is left.</returns>
        public UsbCommunicationReceiveResult ReceiveData(int timeoutMilliseconds)
        {
            lock (_Lock)
            {
                if (_Socket == null)
                {
                    return CreateResult(UsbCommunicationResult.ErrorClosedState, new byte[] { });
                }

                var deadline = Environment.TickCount64 + Math.Max(0, Math.Min(timeoutMilliseconds, ReplyWaitMilliseconds));
                var buffer = new byte[4096];
                while (true)
                {
                    var end = _Received.IndexOf(ReplyEnd);
                    if (end >= 0)
                    {
                        var reply = _Received.Take(end + 1).ToArray();
                        _Received.RemoveRange(0, end + 1);
                        return CreateResult(UsbCommunicationResult.NoError, reply);
                    }

                    if (_IsEndedByDevice)
                    {
                        return CreateResult(UsbCommunicationResult.Error_FailedCommunication, new byte[] { });
                    }

                    var remaining = deadline - Environment.TickCount64;
                    if (remaining <= 0)
                    {
                        return CreateResult(UsbCommunicationResult.NoError, new byte[] { });
                    }

                    try
                    {
                        if (_Socket.Poll((int)remaining * 1000, SelectMode.SelectRead))
                        {
                            var count = _Socket.Receive(buffer);
                            if (count == 0)
                            {
                                _IsEndedByDevice = true;
                            }
                            _Received.AddRange(buffer.Take(count));
                        }
                    }
                    catch (SocketException)
                    {
                        return CreateResult(UsbCommunicationResult.Error_FailedCommunication, new byte[] { });
                    }
                }
            }
        }

        /// <summary>
        /// The address that every attached device is reached at.
        /// </summary>
        internal static string GetDeviceAddress()
        {
            var address = Environment.GetEnvironmentVariable(AddressSettingName);
            return string.IsNullOrEmpty(address) ? "127.0.0.1" : address;
        }

        /// <summary>
        /// Frees this link's device in the process-wide registry.
        /// </summary>
        private void ReleaseDevice()
        {
            lock (OpenedDevices)
            {
                OpenedDevices.Remove(_DeviceKey);
            }
        }

        /// <summary>
        /// Builds a read result from the bytes read.
        /// </summary>
        private static UsbCommunicationReceiveResult CreateResult(UsbCommunicationResult result, byte[] rawData)
        {
            return new UsbCommunicationReceiveResult(result, Encoding.ASCII.GetString(rawData), rawData);
        }
    }
}
