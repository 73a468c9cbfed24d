/*
 * Carries the settings needed to open a USB printer connection in one of two ways: by Windows
 * printer name, or by vendor name, product name and interface GUID. Each constructor records its
 * choice in Type, and the properties of the other form stay null or Guid.Empty.
 */
using System;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Factory.USB
{
    public class BrUsbClilentFactoryData
    {
        public string PrinterName { get; }
        public string VenderName { get; }
        public string ProductName { get; }
        public Guid Guid { get; }
        public bool IsLowPriority { get; }

        /// <summary>
        /// Tells which constructor ran, and so which properties hold data.
        /// </summary>
        public UsbClilentFactoryDataType Type { get; }

        /// <summary>
        /// Printer-name form; both constructors default IsLowPriority to true.
        /// </summary>
        public BrUsbClilentFactoryData(string printerName, bool isLowPriority = true)
        {
            PrinterName = printerName;

            IsLowPriority = isLowPriority;
            
            Type = UsbClilentFactoryDataType.Windows_PrinterName;
        }

        /// <summary>
        /// WinUSB form, which leaves PrinterName null.
        /// </summary>
        public BrUsbClilentFactoryData(String venderName,
            String productName,
            Guid guid,
            bool isLowPriority = true)
        {
            VenderName = venderName;

            ProductName = productName;

            Guid = guid;

            IsLowPriority = isLowPriority;

            Type = UsbClilentFactoryDataType.Windows_WinUSB;
        }
    }
}
