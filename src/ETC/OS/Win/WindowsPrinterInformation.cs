/*
 * Holds a printer's name, driver name and port, and looks up printers through the Windows spooler.
 * GetWindowsPrinterInformation reads one printer's raw record by name and wraps it with a port
 * object built from the record's port name. Enum runs that lookup over every installed printer
 * name and keeps only the lookups that succeed. GetPrinterName goes the other way: it maps a USB
 * vendor ID, product ID and serial number to a port name, then finds the print queue on that port.
 */
using Norvirex.AppDevKit.Query2.ETC.OS.Win.Port;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System;
using Norvirex.Platform.Win32;

namespace Norvirex.AppDevKit.Query2.ETC.OS.Win
{
    /// <summary>
    /// Windowsプリンタの情報を定義します。
    /// </summary>
    public class WindowsPrinterInformation
    {
        /// <summary>
        /// 指定のプリンタ情報をもとに、Windowsプリンタの情報を定義するクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="printerName">プリンタ名</param>
        /// <param name="driverName">プリンタドライバー名</param>
        /// <param name="port">ポート</param>

        public WindowsPrinterInformation(string printerName, string driverName, IPort port)
        {
            PrinterName = printerName;
            DriverName = driverName;
            Port = port;
        }
        
        /// <summary>
        /// プリンタ名を取得します。
        /// </summary>
        public string PrinterName { get; }

        /// <summary>
        /// プリンタドライバー名を取得します。
        /// </summary>
        public string DriverName { get; }

        /// <summary>
        /// ポートを取得します。
        /// </summary>
        public IPort Port { get; }
    }

    /// <summary>
    /// プリンタドライバーの情報を列挙する機能を提供します。
    /// </summary>
    public class PrinterDriverInformationEnumerator
    {

        /// <summary>
        /// USB接続のプリンタ名を検索します。
        /// </summary>
        /// <param name="venderID">ベンダーID</param>
        /// <param name="productID">プロダクトID </param>
        /// <param name="serialNumber">製造番号</param>
        /// <returns>プリンタ名</returns>
        public string GetPrinterName(int venderID, int productID, string serialNumber)
        {
            // A null port name matches no queue, because string.Equals returns false for null, so
            // the method then reaches return null.
            var usbPortName = new PrinterDriverPortManager().GetUSBPortName(venderID, productID, serialNumber);
            var printServer = new LocalPrintServer();
            var printQueues = printServer.GetPrintQueues();
            foreach (var printQueue in printQueues)
            {
                // The comparison is ordinal and case-sensitive, and the first matching queue wins,
                // so when several queues share the USB port only one name is returned.
                if (printQueue.QueuePort.Name.Equals(usbPortName))
                    return printQueue.FullName;
            }
            return null;
        }
        /// <summary>
        /// Windows上のプリンタ情報を列挙します。
        /// </summary>
        /// <returns>プリンタ情報</returns>
        public IEnumerable<WindowsPrinterInformation> Enum()
        {
            // ToList runs every lookup now instead of on enumeration, so callers get a fixed
            // snapshot; failed lookups come back as null and are filtered out, so the result can
            // be shorter than InstalledPrinters or empty.
            return PrinterSettings.InstalledPrinters
                .OfType<string>()
                .Select(printerName => this.GetWindowsPrinterInformation(printerName))
                .Where(info => info != null)
                .ToList();
        }

        /// <summary>
        /// Windows上のプリンタ情報から指定のプリンタ情報を検索します。
        /// </summary>
        /// <param name="printerName">プリンタ名</param>
        /// <returns>プリンタの情報</returns>
        public WindowsPrinterInformation GetWindowsPrinterInformation(string printerName)
        {
            // Any exception from the native query or from building the port is swallowed and
            // turned into null, which is what lets Enum skip printers it cannot read.
            try
            {
                var rawInfo = Win32PrinterInfoGetter.GetPrinterInfo(printerName);

                // The name comes from the spooler's record rather than from the argument.
                return new WindowsPrinterInformation(
                    rawInfo.pPrinterName,
                    rawInfo.pDriverName,
                    PortGetter.Get(rawInfo.pPortName));
            }
            catch
            {
                return null;
            }
        }
    }
}
