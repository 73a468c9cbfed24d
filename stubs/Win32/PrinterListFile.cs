// Stand-in for the Windows print system (spooler) data: the list of installed printers that the
// print-system stand-ins in this folder (System.Drawing.Printing.PrinterSettings,
// System.Printing.LocalPrintServer, Norvirex.Platform.Win32) read instead of asking Windows. Its USB
// ports are also the attached USB devices that the USB link (stubs/Usb) opens and that the
// discovery (stubs/Discovery) finds.
//
// The list comes from the file named by the setting QUERY2_PRINTERS_FILE. When the setting is unset
// or the file does not exist, no printer is installed. The file is read again on every call.
//
// File format (UTF-8 text, one printer per line):
//
//     name|driver|port
//
// * A line with exactly these three fields is a printer whose details can be read.
// * Any other non-empty line (e.g. a name alone) is a printer that is installed but whose details
//   cannot be read: it is listed by PrinterSettings.InstalledPrinters, but it has no print queue in
//   LocalPrintServer and Win32PrinterInfoGetter.GetPrinterInfo throws for it.
// * Blank lines and lines starting with '#' are ignored. Each field is trimmed of surrounding spaces.
// * The port of a USB printer is written as PrinterDriverPortManager.GetUSBPortName makes it,
//   e.g. USB_VID_04F9&PID_0042&SN_E12345 (IDs in hex, case ignored); such a port is an attached USB
//   device. Any other port name (e.g. an IP address) is kept as is.
//
// Example:
//
//     # name|driver|port
//     Office Laser|Laser Driver|USB_VID_04F9&PID_0042&SN_E12345
//     Hall Printer|Laser Driver|127.0.0.1
//     Broken Printer

using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Norvirex.Platform.Win32
{
    /// <summary>
    /// Reads the installed printers of the print-system stand-in from the file named by QUERY2_PRINTERS_FILE.
    /// </summary>
    internal static class PrinterListFile
    {
        /// <summary>
        /// Name of the setting that holds the path of the printer list file.
        /// </summary>
        public const string SettingName = "QUERY2_PRINTERS_FILE";

        /// <summary>
        /// Reads every installed printer, in file order.
        /// </summary>
        /// <returns>The printers; empty when the setting is unset or the file does not exist.</returns>
        public static List<PrinterListEntry> Read()
        {
            var path = Environment.GetEnvironmentVariable(SettingName);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<PrinterListEntry>();
            }

            return File.ReadAllLines(path)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(Parse)
                .ToList();
        }

        /// <summary>
        /// Finds an installed printer by name (ignoring case, as Windows does).
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <returns>The printer, or null when it is not installed.</returns>
        public static PrinterListEntry Find(string printerName)
        {
            return Read().FirstOrDefault(entry => string.Equals(entry.Name, printerName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the attached USB devices: the printers on USB ports, once for each port, in file order.
        /// </summary>
        /// <returns>The first printer on each USB port.</returns>
        public static List<PrinterListEntry> ReadUsbDevices()
        {
            return Read().Where(entry => entry.IsUsb).DistinctBy(entry => entry.PortName.ToUpperInvariant()).ToList();
        }

        private static PrinterListEntry Parse(string line)
        {
            var fields = line.Split('|').Select(field => field.Trim()).ToArray();
            if (fields.Length == 3)
            {
                return new PrinterListEntry(fields[0], fields[1], fields[2]);
            }
            return new PrinterListEntry(fields[0], null, null);
        }
    }

    /// <summary>
    /// One line of the printer list file.
    /// </summary>
    internal class PrinterListEntry
    {
        /// <summary>
        /// A USB port name: vendor ID, product ID (hex) and serial number.
        /// </summary>
        private static readonly Regex UsbPortPattern = new Regex("^USB_VID_([0-9A-F]{4})&PID_([0-9A-F]{4})&SN_(.*)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Initializes an entry; a null driver and port mean the details cannot be read.
        /// </summary>
        public PrinterListEntry(string name, string driverName, string portName)
        {
            Name = name;
            DriverName = driverName;
            PortName = portName;
            var usbPort = UsbPortPattern.Match(portName ?? "");
            if (usbPort.Success)
            {
                IsUsb = true;
                VendorID = int.Parse(usbPort.Groups[1].Value, NumberStyles.HexNumber);
                ProductID = int.Parse(usbPort.Groups[2].Value, NumberStyles.HexNumber);
                SerialNumber = usbPort.Groups[3].Value;
            }
        }

        /// <summary>
        /// Printer name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Driver name, or null when the details cannot be read.
        /// </summary>
        public string DriverName { get; }

        /// <summary>
        /// Port name, or null when the details cannot be read.
        /// </summary>
        public string PortName { get; }

        /// <summary>
        /// Gets whether the printer's details (driver and port) can be read.
        /// </summary>
        public bool HasDetails => PortName != null;

        /// <summary>
        /// Gets whether the printer is on a USB port, i.e. an attached USB device.
        /// </summary>
        public bool IsUsb { get; }

        /// <summary>
        /// USB vendor ID from the port; 0 when not on a USB port.
        /// </summary>
        public int VendorID { get; }

        /// <summary>
        /// USB product ID from the port; 0 when not on a USB port.
        /// </summary>
        public int ProductID { get; }

        /// <summary>
        /// Serial number from the port; null when not on a USB port.
        /// </summary>
        public string SerialNumber { get; }
    }
}
