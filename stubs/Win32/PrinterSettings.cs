// Stand-in for System.Drawing.Printing.PrinterSettings (System.Drawing.Common, Windows only):
// only InstalledPrinters, the names of the printers in the printer list file of the print-system
// stand-in (see PrinterListFile.cs, setting QUERY2_PRINTERS_FILE).

using System.Collections.Generic;
using System.Linq;
using Norvirex.Platform.Win32;

namespace System.Drawing.Printing
{
    /// <summary>
    /// Printer settings; only the list of installed printers.
    /// </summary>
    public class PrinterSettings
    {
        /// <summary>
        /// Gets the names of all installed printers, including those whose details cannot be read.
        /// </summary>
        public static IEnumerable<string> InstalledPrinters => PrinterListFile.Read().Select(entry => entry.Name).ToList();
    }
}
