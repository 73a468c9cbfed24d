// Stand-in for the Windows print system (spooler) data: the list of installed printers that the
// print-system stand-ins in this folder (System.Drawing.Printing.PrinterSettings,
// System.Printing.LocalPrintServer, Norvirex.Platform.Win32) read instead of asking Windows.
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
//   e.g. USB_VID_04F9&PID_0042&SN_E12345; any other port name (e.g. an IP address) is kept as is.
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
using System.Linq;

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
        /// Initializes an entry; a null driver and port mean the details cannot be read.
        /// </summary>
        public PrinterListEntry(string name, string driverName, string portName)
        {
            Name = name;
            DriverName = driverName;
            PortName = portName;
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
    }
}
