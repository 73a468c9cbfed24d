using System;
using System.IO;
using Norvirex.StandIn;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// Starts the printer stand-in for the tests: the full model on 127.0.0.1, the model without
    /// scan count, fax and device status text on 127.0.0.2. The USB link and the bridge are pointed
    /// at the full model, and the Windows printers' settings file lists a network printer, a USB
    /// printer and one whose details cannot be read.
    /// </summary>
    public sealed class Devices : IDisposable
    {
        public const string Full = "127.0.0.1";
        public const string Basic = "127.0.0.2";
        public const string Silent = "127.0.0.3";
        public const int Vid = 0x04f9;
        public const int Pid = 0x0042;
        public const string Serial = "E12345A6B789";
        public const string UsbPrinter = "QX-100 USB";
        public const string NetworkPrinter = "QX-100 Network";

        public Devices()
        {
            FullModel = new PrinterStandIn(Full, "printer.txt");
            BasicModel = new PrinterStandIn(Basic, "printer-basic.txt");
            FullModel.Start();
            BasicModel.Start();
            PrintersFile = Path.Combine(Path.GetTempPath(), $"query2-printers-{Environment.ProcessId}.txt");
            File.WriteAllLines(PrintersFile, new[]
            {
                $"{NetworkPrinter}|QX Driver|IP_{Full}",
                $"{UsbPrinter}|QX Driver|USB_VID_{Vid:X4}&PID_{Pid:X4}&SN_{Serial}",
                "Broken Printer",
            });
            Environment.SetEnvironmentVariable("QUERY2_PRINTERS_FILE", PrintersFile);
            Environment.SetEnvironmentVariable("QUERY2_USB_DEVICE_ADDRESS", Full);
            Environment.SetEnvironmentVariable("QUERY2_BRIDGE_DEVICES", $"{Vid:x4}:{Pid:x4}={Full}");
        }

        public PrinterStandIn FullModel { get; }

        public PrinterStandIn BasicModel { get; }

        public string PrintersFile { get; }

        public void Dispose()
        {
            FullModel.Dispose();
            BasicModel.Dispose();
            File.Delete(PrintersFile);
        }
    }

    [CollectionDefinition("devices")]
    public class DevicesCollection : ICollectionFixture<Devices>
    {
    }
}
