/*
 * Hands out a USB communication channel. The enum names two Windows data kinds: a printer name or
 * WinUSB.
 */
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;

namespace Norvirex.AppDevKit.Query2.Communication.Common.Factory.USB
{
    public enum UsbClilentFactoryDataType
    {
        Windows_PrinterName,
        Windows_WinUSB,
    }

    public interface IBrUsbClientFactory
    {
        IBrUsbCommunication GetUsbCommunication();
    }
}
