/*
 * Exercises SimpleQueryService and QuerySdkService against the fixture's devices and a device
 * started on the IPv6 loopback. It also reads the Windows printer list from the printers file the
 * fixture writes. The clock test sets the time through the service and reads it back over SNMP in
 * DeviceClockYear, checking only the year. QuerySdkService is reached by IP address, by printer
 * name (whose port decides network or USB) and by a device description; an unknown printer name
 * fails with FailedToCommunicate.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.ETC.OS.Win;
using Norvirex.AppDevKit.Query2.ETC.OS.Win.Port;
using Norvirex.AppDevKit.Query2.LibraryInterface.Real;
using Norvirex.AppDevKit.Query2.LibraryInterface.SDK;
using Norvirex.AppDevKit.Query2.LibraryInterface.SDK.SdkDeviceInformation;
using Norvirex.Common.DeviceControl;
using Norvirex.StandIn;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// Firmware, diagnosis and clock sync over the network, the SDK objects,
    /// and the Windows printers.
    /// </summary>
    [Collection("devices")]
    public class SimpleAndSdkTests
    {
        [Fact]
        public async Task SimpleServiceGivesFirmwareDiagnosisAndSetsTheDeviceClock()
        {
            using var service = SimpleQueryService.CreateService(Devices.Full);
            var firmware = await service.QueryFirmwareInformation();
            Assert.Equal(("QX-100", Devices.Serial, "0001"), (firmware.ModelName, firmware.SerialNumber, firmware.Spec));
            var diagnosis = await service.QueryDiagnosisInformation();
            Assert.Equal(("QX-100", Devices.Serial, "Z1.23"), (diagnosis.ModelName, diagnosis.Serial, diagnosis.FirmVersion));
            // Diagnosis keys come in the device's order: four toners, then drum, belt and fuser.
            Assert.Equal(new[] { "TONER_BK", "TONER_CY", "TONER_MG", "TONER_YL", "DRUM", "BELT", "FUSER" }, diagnosis.DataList.Select(d => d.Key));

            Assert.True(await service.SetCurrentTime());
            // Only the year is compared, so the seconds between setting and reading the clock do
            // not matter.
            Assert.Equal(DateTime.Now.Year, DeviceClockYear());
        }

        [Fact]
        public async Task ClockSyncIsRefusedWithoutTimeSyncAndASilentAddressThrows()
        {
            using (var basic = SimpleQueryService.CreateService(Devices.Basic))
            {
                // The basic model refuses, and SetCurrentTime reports that with false instead of
                // throwing.
                Assert.False(await basic.SetCurrentTime());
            }
            // Creation succeeds here; the failure shows on the first query, after the 200 ms
            // timeout.
            using var silent = SimpleQueryService.CreateService(Devices.Silent, TimeSpan.FromMilliseconds(200));
            await Assert.ThrowsAnyAsync<Exception>(() => silent.QueryFirmwareInformation());
        }

        [Fact]
        public async Task SimpleServiceReachesADeviceAtAnIPv6Address()
        {
            // A separate basic model on the IPv6 loopback, disposed at the end of the test.
            using var device = new PrinterStandIn("::1", "printer-basic.txt");
            device.Start();
            using var service = SimpleQueryService.CreateService("::1");
            Assert.Equal("QX-20", (await service.QueryFirmwareInformation()).ModelName);
        }

        [Fact]
        public async Task SdkServiceGivesStatusAndFirmwareObjectsFromEachKindOfDescription()
        {
            using (var byAddress = await QuerySdkService.CreateQuerySdkServiceByIPAddressAsync(Devices.Full))
            {
                var status = await byAddress.QueryStatusInformationAsync();
                Assert.Equal((10001, "READY", StatusType.Ready), (status.StatusCode, status.StatusMessage, status.Status));
                // The percentages match the toner levels in the XML reports of the other tests.
                Assert.Equal("Black Ready 80, Cyan NearEmpty 12, Magenta Ready 70, Yellow Ready 60", string.Join(", ", status.InkTonerList.Select(t => $"{t.Color} {t.Status} {t.CurrentPercentage}")));
                Assert.Equal("Z1.23", (await byAddress.QueryFirmwareInformationAsync()).FirmVersions[0].Version);
            }
            // The name is looked up in the printers file, and its IP_ port leads to the full
            // model.
            using (var byNetworkPrinter = await QuerySdkService.CreateQuerySdkServiceByPrinterNameAsync(Devices.NetworkPrinter))
            {
                Assert.Equal("QX-100", (await byNetworkPrinter.QueryFirmwareInformationAsync()).ModelName);
            }
            // This printer's port is USB, and Devices points the USB link at the full model.
            using (var byUsbPrinter = await QuerySdkService.CreateQuerySdkServiceByPrinterNameAsync(Devices.UsbPrinter))
            {
                Assert.Equal(10001, (await byUsbPrinter.QueryStatusInformationAsync()).StatusCode);
            }
            // A scanner described only by vendor and product IDs gets "Ready" in place of the
            // device's "READY".
            var scanner = new QuerySdkDeviceInformation("QX-100", Devices.Serial, new ConnectionInformation(Devices.Vid, Devices.Pid),
                new QuerySdkDeviceInformation.SupportFunction[0], QuerySdkDeviceInformation.DeviceCategory.DocumentScanner);
            using (var fromDescription = await QuerySdkService.CreateQuerySdkServiceAsync(scanner))
            {
                Assert.Equal("Ready", (await fromDescription.QueryStatusInformationAsync()).StatusMessage);
            }
            var failure = await Assert.ThrowsAsync<QuerySdkServiceException>(() => QuerySdkService.CreateQuerySdkServiceByPrinterNameAsync("Not Installed"));
            Assert.Equal(QuerySDKErrorType.FailedToCommunicate, failure.ErrorType);
        }

        [Fact]
        public void WindowsPrintersAreListedWithTheirPortsAndFoundByUsbIds()
        {
            var enumerator = new PrinterDriverInformationEnumerator();
            var printers = enumerator.Enum().ToList();
            // The "Broken Printer" line has no driver or port, and the list holds only the other
            // two printers.
            Assert.Equal(new[] { Devices.NetworkPrinter, Devices.UsbPrinter }, printers.Select(p => p.PrinterName));
            Assert.Equal(Devices.Full, Assert.IsType<NetworkPort>(printers[0].Port).Destination);
            Assert.IsType<USBPort>(printers[1].Port);
            Assert.Null(enumerator.GetWindowsPrinterInformation("Not Installed"));
            Assert.Equal(Devices.UsbPrinter, enumerator.GetPrinterName(Devices.Vid, Devices.Pid, Devices.Serial));
            // Unknown vendor and product IDs give null even with a known serial.
            Assert.Null(enumerator.GetPrinterName(0x1234, 0x5678, Devices.Serial));
            Assert.Equal(Devices.UsbPrinter, QueryServiceExTests.UsbDevice(Norvirex.AppDevKit.Common.DeviceCategory.Printer).ResolvePrinterName());
        }

        /// <summary>
        /// Reads the full model's clock with an SNMP Get of a single OID and returns its year.
        /// </summary>
        private static int DeviceClockYear()
        {
            using var client = new BrNetworkSnmpClient();
            client.Connect(Devices.Full);
            var request = new BrSnmpRequest(BrAsn1ProtocolDataUnit.Function.Get, 1, 0, "public");
            request.AddVarbind(new BrMIB("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.8.1.6.0"));
            var date = ((BrAsn1OctetString)client.RequestGet(request, 1000, 2).Results[0].Value).GetValue();
            // The first two bytes form the year, high byte first; bytes 1 and 2 would give 1*256+2
            // = 258.
            return date[0] * 256 + date[1];
        }
    }
}
