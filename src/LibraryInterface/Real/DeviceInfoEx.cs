/*
 * Looks up the Windows print queue for a discovered USB printer. The device's vendor ID, product
 * ID and serial number are turned into a USB port name, and the local print server's queues are
 * searched for one on that port.
 */
using System;

using Norvirex.AppDevKit.Common;
using Norvirex.Platform.Win32;

using System.Printing;

namespace Norvirex.AppDevKit.Query2.LibraryInterface.Real
{
    internal static class DeviceInfoEx
    {
        public static string  ResolvePrinterName(this DeviceInfo devInfo)
        {
            try
            {
                if(devInfo.ConnectionInfo.Interface == ConnectionType.Usb)
                {
                    var usbPortName = new PrinterDriverPortManager().GetUSBPortName(devInfo.ConnectionInfo.VendorID, devInfo.ConnectionInfo.ProductID, devInfo.SerialNumber);

                    var printServer = new LocalPrintServer();
                    
                    foreach(var printqueue in printServer.GetPrintQueues())
                    {
                        if(printqueue.QueuePort.Name.Equals(usbPortName))
                        {
                            return printqueue.FullName;
                        }
                    }

                    throw new InvalidOperationException("Associated Printer has not been found.");
                }
            }
            catch(Exception){}

            // Reached for every non-USB device and after any exception in the USB path, including
            // the InvalidOperationException thrown when no queue matches, so a failed lookup
            // always ends here as NotSupportedException.
            throw new NotSupportedException("In current, this request has not been supported.");
        }
    }
}
