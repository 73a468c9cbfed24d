// Stand-in for Norvirex.Platform.Win32.PrinterDriverPortManager: names the print port of a USB
// printer from its vendor ID, product ID and serial number, in the fixed form that the printer
// list file of the print-system stand-in uses for USB ports (see PrinterListFile.cs).

using System.Globalization;

namespace Norvirex.Platform.Win32
{
    /// <summary>
    /// Names the print ports of USB printers.
    /// </summary>
    public class PrinterDriverPortManager
    {
        /// <summary>
        /// Gets the port name of a USB printer: <c>USB_VID_xxxx&amp;PID_xxxx&amp;SN_serial</c>, the IDs
        /// as 4 upper-case hex digits and the serial number as given (e.g. USB_VID_04F9&amp;PID_0042&amp;SN_E12345).
        /// </summary>
        /// <param name="vid">Vendor ID.</param>
        /// <param name="pid">Product ID.</param>
        /// <param name="serial">Serial number (null is taken as empty).</param>
        /// <returns>The port name.</returns>
        public string GetUSBPortName(int vid, int pid, string serial)
        {
            return string.Format(CultureInfo.InvariantCulture, "USB_VID_{0:X4}&PID_{1:X4}&SN_{2}", vid, pid, serial ?? "");
        }
    }
}
