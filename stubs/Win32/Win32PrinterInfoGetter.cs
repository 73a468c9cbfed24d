// Stand-in for Norvirex.Platform.Win32.Win32PrinterInfoGetter (the spooler's printer record,
// PRINTER_INFO_2 style): the printer, driver and port names come from the printer list file of
// the print-system stand-in (see PrinterListFile.cs, setting QUERY2_PRINTERS_FILE).

using System;

namespace Norvirex.Platform.Win32
{
    /// <summary>
    /// Reads an installed printer's record.
    /// </summary>
    public static class Win32PrinterInfoGetter
    {
        /// <summary>
        /// Gets the record of an installed printer.
        /// </summary>
        /// <param name="printerName">Printer name (case is ignored).</param>
        /// <returns>The printer's record; the names are those of the installed printer.</returns>
        /// <exception cref="InvalidOperationException">The printer is not installed, or its details cannot be read.</exception>
        public static PrinterInfo GetPrinterInfo(string printerName)
        {
            var entry = PrinterListFile.Find(printerName);
            if (entry == null)
            {
                throw new InvalidOperationException($"Printer '{printerName}' is not installed.");
            }
            if (!entry.HasDetails)
            {
                throw new InvalidOperationException($"The details of printer '{printerName}' cannot be read.");
            }
            return new PrinterInfo(entry.Name, entry.DriverName, entry.PortName);
        }
    }

    /// <summary>
    /// Printer record: printer, driver and port names.
    /// </summary>
    public class PrinterInfo
    {
        /// <summary>
        /// Initializes a printer record.
        /// </summary>
        public PrinterInfo(string printerName, string driverName, string portName)
        {
            pPrinterName = printerName;
            pDriverName = driverName;
            pPortName = portName;
        }

        /// <summary>
        /// Printer name.
        /// </summary>
        public string pPrinterName { get; }

        /// <summary>
        /// Printer driver name.
        /// </summary>
        public string pDriverName { get; }

        /// <summary>
        /// Port name (a USB port as made by PrinterDriverPortManager.GetUSBPortName).
        /// </summary>
        public string pPortName { get; }
    }
}
