/*
 * Exercises the query services against the USB printer, the USB scanner (matched by vendor and
 * product ID) and the printer reached through the HTTP-over-USB bridge, all drawn from the shared
 * Devices fixture. Each test creates a service, checks its QueryState, reads status or firmware
 * reports through QueryServiceExTests helpers, and disposes the service before the test ends.
 * Failure paths are checked through returned QueryState values rather than exceptions: unknown
 * devices, an unsupported parameter, a printer already opened elsewhere, and a missing bridge
 * setting.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Query2.LibraryInterface;
using Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML;
using Norvirex.AppDevKit.Query2.LibraryInterface.Real;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// USB printers, USB document scanners and the device behind the
    /// HTTP-over-USB bridge.
    /// </summary>
    [Collection("devices")]
    public class UsbAndBridgeTests
    {
        /// <summary>
        /// Holds the Devices instance xUnit passes in for the "devices" collection, read later to
        /// inspect what the printer model received.
        /// </summary>
        private readonly Devices _Devices;

        public UsbAndBridgeTests(Devices devices)
        {
            _Devices = devices;
        }

        [Fact]
        public async Task UsbPrinterByNameReportsStatusAndFirmwareOnlyAndIsRestored()
        {
            // An unknown printer name comes back as a failed result with ErrorOthers rather than
            // as an exception.
            Assert.Equal(QueryState.ErrorOthers, (await QueryServiceEx.CreateServiceForUsbDeviceAsync("No Such Printer")).Result);
            var created = await QueryServiceEx.CreateServiceForUsbDeviceAsync(Devices.UsbPrinter);
            Assert.Equal(QueryState.Success, created.Result);
            QueryCapabilities capabilities;
            using (var service = created.Value)
            {
                // Assert.Equal compares the sequences element by element, so the service must list
                // exactly these two parameters in this order.
                Assert.Equal(new[] { QueryParam.GetStatus, QueryParam.GetFirmwareInfo }, service.SupportParams);
                var status = await QueryServiceExTests.ReportAsync<DeviceStatusInformationXml>(service, QueryParam.GetStatus);
                Assert.Equal(("10001", "READY", "Ready"), (status.StatusCode, status.StatusMessage, status.StatusType.String));
                Assert.Equal(QueryServiceExTests.StandInToners, QueryServiceExTests.Toners(status));
                var firmware = await QueryServiceExTests.ReportAsync<FirmwareInformationXml>(service, QueryParam.GetFirmwareInfo);
                Assert.Equal(new[] { "MAIN=Z1.23", "SUB1=1.05" }, firmware.FirmVersions.FirmVersion.Select(f => f.FirmID + "=" + f.Version));
                // Asking for a parameter outside SupportParams returns ErrorUnavaliableFunction
                // instead of throwing.
                Assert.Equal(QueryState.ErrorUnavaliableFunction, (await service.QueryDeviceInformationXmlAsync(QueryParam.GetScanCount)).Result);
                // Capabilities are taken while the service is still open, so the restore below
                // shows that a service can be rebuilt from them after the original has been
                // disposed.
                capabilities = service.GetQueryCapabilities();
            }
            using (var restored = QueryServiceEx.RestoreService(capabilities))
            {
                Assert.Equal("READY", (await QueryServiceExTests.ReportAsync<DeviceStatusInformationXml>(restored, QueryParam.GetStatus)).StatusMessage);
            }
        }

        [Fact]
        public async Task UsbScannerReportsItsCodeWithTheLocalMessage()
        {
            // A vendor and product ID pair that matches no scanner yields ErrorOthers.
            Assert.Equal(QueryState.ErrorOthers, (await QueryServiceEx.CreateServiceForUsbScannerDeviceAsync(0x1111, 0x2222)).Result);
            var created = await QueryServiceEx.CreateServiceForUsbScannerDeviceAsync(Devices.Vid, Devices.Pid);
            Assert.Equal(QueryState.Success, created.Result);
            using var service = created.Value;
            var status = await QueryServiceExTests.ReportAsync<DeviceStatusInformationXml>(service, QueryParam.GetStatus);
            // Unlike the printer, which reports "READY" for the same code 10001, the scanner
            // reports the message "Ready".
            Assert.Equal(("10001", "Ready"), (status.StatusCode, status.StatusMessage));
        }

        [Fact]
        public async Task DeviceHeldByAnotherApplicationIsReportedSo()
        {
            // Opens the printer through a second connection first, so that the service created
            // below meets a device that is already in use.
            var other = new brml04Wrapper.UsbCommunication(Devices.UsbPrinter, false);
            Assert.Equal(brml04Wrapper.UsbCommunicationResult.NoError, other.Open());
            try
            {
                var created = await QueryServiceEx.CreateServiceForUsbDeviceAsync(Devices.UsbPrinter);
                Assert.Equal(QueryState.OtherAppliConnection, created.Result);
            }
            finally
            {
                // Closing in finally frees the printer for later tests even when the assertion
                // above fails.
                other.Close();
            }
        }

        [Fact]
        public async Task SimpleServiceOverUsbGivesFirmwareDiagnosisAndSetsTheClock()
        {
            using (var printer = SimpleQueryService.CreateServiceForUsbDevice(Devices.UsbPrinter, Devices.Vid, Devices.Pid))
            {
                Assert.Equal("Z1.23", (await printer.QueryFirmwareInformation()).FirmVersions[0].Version);
                var diagnosis = await printer.QueryDiagnosisInformation();
                Assert.Equal(("QX-100", Devices.Serial, "Z1.23", "0001"), (diagnosis.ModelName, diagnosis.Serial, diagnosis.FirmVersion, diagnosis.Country));
                Assert.True(await printer.SetCurrentTime());
            }
            // The clock command needs no reply, so the stand-in may still be reading it.
            Assert.True(SpinWait.SpinUntil(() => _Devices.FullModel.GetPjlDefault("DATETIMEOPT") != null, TimeSpan.FromSeconds(5)));
            // The WinUSB path finds the scanner by IDs alone and reports the same serial number as
            // the diagnosis query above.
            using (var scanner = SimpleQueryService.CreateServiceForWinUsbDevice(Devices.Vid, Devices.Pid))
            {
                Assert.Equal(Devices.Serial, (await scanner.QueryFirmwareInformation()).SerialNumber);
            }
        }

        [Fact]
        public async Task BridgedDeviceReportsStatusAndFirmwareOrABridgeProblem()
        {
            var device = QueryServiceExTests.UsbDevice(Norvirex.AppDevKit.Common.DeviceCategory.Printer);
            var created = await QueryServiceEx.CreateServiceForUsbDeviceViaHttpOverUSBBridgeAsync(device);
            // The result state is not asserted here; the queries below fail if no usable service
            // was returned.
            using var service = created.Value;
            var status = await QueryServiceExTests.ReportAsync<DeviceStatusInformationXml>(service, QueryParam.GetStatus);
            Assert.Equal(("10001", "READY", "Ready"), (status.StatusCode, status.StatusMessage, status.StatusType.String));
            Assert.Equal(QueryServiceExTests.StandInToners, QueryServiceExTests.Toners(status));
            var firmware = await QueryServiceExTests.ReportAsync<FirmwareInformationXml>(service, QueryParam.GetFirmwareInfo);
            Assert.Equal(new[] { "MAIN=Z1.23", "SUB1=1.05" }, firmware.FirmVersions.FirmVersion.Select(f => f.FirmID + "=" + f.Version));

            // Environment variables are process-wide, so the old value is saved and put back in
            // finally. If it was unset, it is null, and setting null removes the variable again.
            var previousDevices = Environment.GetEnvironmentVariable("QUERY2_BRIDGE_DEVICES");
            Environment.SetEnvironmentVariable("QUERY2_BRIDGE_DEVICES", null);
            try
            {
                // Once the variable is cleared, the next query on the same, already created
                // service returns ErrorBridgeHasProblem.
                Assert.Equal(QueryState.ErrorBridgeHasProblem, (await service.QueryDeviceInformationXmlAsync(QueryParam.GetStatus)).Result);
            }
            finally
            {
                Environment.SetEnvironmentVariable("QUERY2_BRIDGE_DEVICES", previousDevices);
            }
        }
    }
}
