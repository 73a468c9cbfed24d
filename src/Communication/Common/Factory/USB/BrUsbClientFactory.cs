using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.Real;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Factory.USB
{
    /// <summary>
    /// Opens the USB link that the factory data names: a Windows printer by its name, or a WinUSB
    /// device by vendor, product and interface GUID.
    /// </summary>
    public class BrUsbClientFactory : IBrUsbClientFactory
    {
        public BrUsbClientFactory(BrUsbClilentFactoryData data)
        {
            Data = data;
        }

        public BrUsbClilentFactoryData Data { get; }

        public IBrUsbCommunication GetUsbCommunication()
        {
            return Data.Type == UsbClilentFactoryDataType.Windows_PrinterName
                ? new BrUsbCommunication(Data.PrinterName, Data.IsLowPriority)
                : new BrUsbCommunication(Data.VenderName, Data.ProductName, Data.Guid, Data.IsLowPriority);
        }
    }
}
