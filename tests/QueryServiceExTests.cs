/*
 * Creates QueryServiceEx objects against the fixture's devices by address, by restoring saved
 * capabilities and from DeviceInfo descriptions, and checks the XML reports each gives.
 * CreateAsync and ReportAsync assert Success before returning, so a failed creation or query ends
 * the test at that point. ReportAsync deserializes the report XML into the expected type. The full
 * model supports every query and sends its own status text, while the basic one supports three and
 * takes its message from the local table. These helpers and UsbDevice are also used by the other
 * test classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.LibraryInterface;
using Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML;
using Norvirex.AppDevKit.Query2.LibraryInterface.Real;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// The reports of QueryServiceEx, from each way of creating it.
    /// </summary>
    [Collection("devices")]
    public class QueryServiceExTests
    {
        /// <summary>
        /// Fails the test unless creation returns Success, then hands back the service for the
        /// caller to dispose.
        /// </summary>
        internal static async Task<IQueryServiceEx> CreateAsync(string address)
        {
            var created = await QueryServiceEx.CreateServiceAsync(address);
            Assert.Equal(QueryState.Success, created.Result);
            return created.Value;
        }

        internal static async Task<T> ReportAsync<T>(IQueryServiceEx service, QueryParam param) where T : IXml
        {
            var report = await service.QueryDeviceInformationXmlAsync(param);
            Assert.Equal(QueryState.Success, report.Result);
            return report.Value.Deserialize<T>();
        }

        /// <summary>
        /// Uses the same format Toners produces: type, status text, then current/max, joined by ",
        /// " in the device's order.
        /// </summary>
        internal const string StandInToners = "Black Ink/Toner No Error 80/100, Cyan Ink/Toner Near Empty/Warning 12/100, Magenta Ink/Toner No Error 70/100, Yellow Ink/Toner No Error 60/100";

        internal static string Toners(DeviceStatusInformationXml status)
        {
            // The null-conditional calls with == true drop supplies whose type or its text is
            // null, and only types ending in "Ink/Toner" are kept, for example "Cyan Ink/Toner
            // Near Empty/Warning 12/100".
            return string.Join(", ", status.Supplies.SupplyStatus.Where(s => s.SupplyType?.String?.EndsWith("Ink/Toner") == true)
                .Select(s => $"{s.SupplyType.String} {s.SupplyStatusType.String} {s.CurrentNum}/{s.MaxNum}"));
        }

        [Fact]
        public async Task StatusReportHoldsTheDevicesCodeMessageTypeAndToners()
        {
            using var service = await CreateAsync(Devices.Full);
            var status = await ReportAsync<DeviceStatusInformationXml>(service, QueryParam.GetStatus);
            // "READY" is the device's own text; "Ready" is the name of the status type.
            Assert.Equal(("10001", "READY", "Ready"), (status.StatusCode, status.StatusMessage, status.StatusType.String));
            Assert.Equal(StandInToners, Toners(status));
            Assert.Equal(new[] { "Scan", "Copy" }, status.SecureFunctionLock.LockedFunctions.Functions);
            var subscription = status.SubscInformation;
            // The five subscription flags go into one string, so a single assertion shows them all
            // in order.
            Assert.Equal("On On Off On Off", $"{subscription.InSubscriptionMode} {subscription.ShouldDisplayInkLow} {subscription.ShouldDisplaySupplyEcomSite} {subscription.ShouldDisplayLifePageStatus} {subscription.ShouldDisplayLifePageAnnotation}");
        }

        [Fact]
        public async Task FirmwareReportHoldsModelSerialAndEachVersion()
        {
            using var service = await CreateAsync(Devices.Full);
            var firmware = await ReportAsync<FirmwareInformationXml>(service, QueryParam.GetFirmwareInfo);
            Assert.Equal(("QX-100", Devices.Serial, "0001"), (firmware.ModelName, firmware.Serial, firmware.Spec));
            Assert.Equal(new[] { "MAIN=Z1.23", "SUB1=1.05" }, firmware.FirmVersions.FirmVersion.Select(f => f.FirmID + "=" + f.Version));

            // The basic model has the ADS3 layout, whose table lists no firmware ID.
            using var basic = await CreateAsync(Devices.Basic);
            var ads3 = await ReportAsync<FirmwareInformationXml>(basic, QueryParam.GetFirmwareInfo);
            // Single fails if the ADS3 table yields more than one firmware pair.
            Assert.Equal(("QX-20", "MAIN=Y2.04"), (ads3.ModelName, ads3.FirmVersions.FirmVersion.Select(f => f.FirmID + "=" + f.Version).Single()));
        }

        [Fact]
        public async Task ScanCountFaxAndLockReportsHoldTheDevicesValues()
        {
            using var service = await CreateAsync(Devices.Full);
            var scan = await ReportAsync<ScanCountInformationXml>(service, QueryParam.GetScanCount);
            Assert.Equal(("1200", "340", "800"), (scan.ScanCount.ADF_simplex, scan.ScanCount.Flatbed, scan.ScanCount.ADF_duplex));
            var fax = await ReportAsync<FaxMemoryInformationXml>(service, QueryParam.GetFaxMemoryInfo);
            Assert.Equal("Print Print,Storage,StorageAndPrint", $"{fax.ReceivedMode.CurrentMode} {string.Join(",", fax.ReceivedMode.SupportModes.Mode)}");
            Assert.Equal((12, 3, 100, "Normal"), (fax.FaxMemoryCount.Current, fax.FaxMemoryCount.New, fax.FaxMemoryCount.Max, fax.FaxMemoryCount.State.ToString()));
            var locks = await ReportAsync<SecureFunctionLockXml>(service, QueryParam.GetSecureFunctionLockInfo);
            Assert.Equal(new[] { "Scan", "Copy" }, locks.LockedFunctions.Functions);
            // Any integer can be cast to QueryParam, so the service itself has to refuse the
            // value.
            Assert.Equal(QueryState.ErrorInvalidParam, (await service.QueryDeviceInformationXmlAsync((QueryParam)99)).Result);
        }

        [Fact]
        public async Task ModelWithoutScanAndFaxLeavesThemOutAndTakesTheLocalMessage()
        {
            using var full = await CreateAsync(Devices.Full);
            // Both sides are sorted, so only the set of supported queries matters and not their
            // order; every QueryParam value must be present.
            Assert.Equal(Enum.GetValues<QueryParam>().OrderBy(p => p), full.SupportParams.OrderBy(p => p));

            using var basic = await CreateAsync(Devices.Basic);
            // For the basic model the order is checked as well.
            Assert.Equal(new[] { QueryParam.GetStatus, QueryParam.GetFirmwareInfo, QueryParam.GetSecureFunctionLockInfo }, basic.SupportParams);
            Assert.Equal(QueryState.ErrorUnavaliableFunction, (await basic.QueryDeviceInformationXmlAsync(QueryParam.GetScanCount)).Result);
            Assert.Equal(QueryState.ErrorUnavaliableFunction, (await basic.QueryDeviceInformationXmlAsync(QueryParam.GetFaxMemoryInfo)).Result);
            var status = await ReportAsync<DeviceStatusInformationXml>(basic, QueryParam.GetStatus);
            Assert.Equal(("10001", "Ready"), (status.StatusCode, status.StatusMessage));
            Assert.Equal("Off", (await ReportAsync<SecureFunctionLockXml>(basic, QueryParam.GetSecureFunctionLockInfo)).State);
        }

        [Fact]
        public async Task AddressWhereNothingAnswersGivesErrorOthers()
        {
            // The 200 ms connection timeout keeps the wait short, since no device answers at the
            // silent address.
            var created = await QueryServiceEx.CreateServiceAsync(Devices.Silent, connectionTimeout: TimeSpan.FromMilliseconds(200));
            Assert.Equal(QueryState.ErrorOthers, created.Result);
        }

        [Fact]
        public void OfflineReportIsWellFormedWithTheOfflineMessage()
        {
            // XDocument.Parse throws on malformed XML, so reaching the assertion also shows the
            // report is well formed.
            var xml = XDocument.Parse(QueryServiceEx.GetOfflineStatusXml());
            Assert.Equal("Offline", xml.Root.Element("StatusMessage").Value);
        }

        [Fact]
        public async Task SavedServiceIsRestoredWithoutAskingTheDeviceAgain()
        {
            using var service = await CreateAsync(Devices.Full);
            // The capabilities object is handed over directly here; DeviceRuleTests round-trips it
            // through an XML string.
            var capabilities = service.GetQueryCapabilities();
            using var restored = QueryServiceEx.RestoreService(capabilities);
            Assert.Equal(service.SupportParams, restored.SupportParams);
            var status = await ReportAsync<DeviceStatusInformationXml>(restored, QueryParam.GetStatus);
            // The restored service keeps the full model's own status text and toner list.
            Assert.Equal(("10001", "READY"), (status.StatusCode, status.StatusMessage));
            Assert.Equal(StandInToners, Toners(status));
        }

        [Fact]
        public async Task ServiceFromADeviceDescriptionReachesTheDeviceByItsInterface()
        {
            var network = new DeviceInfo { ConnectionInfo = new DeviceConnectionInfo { Interface = ConnectionType.Network, IPAddress = Devices.Full } };
            var created = await QueryServiceEx.CreateServiceAsync(network);
            using (created.Value)
            {
                // Five queries are offered for the full model reached over the network, the same
                // device CreateAsync(Devices.Full) reaches.
                Assert.Equal(5, created.Value.SupportParams.Count);
            }

            // With the bridge flag, the USB device is offered only the status query.
            var bridged = UsbDevice(DeviceCategory.Printer);
            bridged.SupportedFunctions.Add(SupportFunction.USBDeviceViaMFPBridge);
            created = await QueryServiceEx.CreateServiceAsync(bridged);
            using (created.Value)
            {
                Assert.Equal(new[] { QueryParam.GetStatus }, created.Value.SupportParams);
            }

            created = await QueryServiceEx.CreateServiceAsync(UsbDevice(DeviceCategory.Printer));
            using (created.Value)
            {
                Assert.Equal(new[] { QueryParam.GetStatus, QueryParam.GetFirmwareInfo }, created.Value.SupportParams);
                // "READY" is the full model's text, because Devices points the USB link at the
                // full model.
                Assert.Equal("READY", (await ReportAsync<DeviceStatusInformationXml>(created.Value, QueryParam.GetStatus)).StatusMessage);
            }

            created = await QueryServiceEx.CreateServiceAsync(UsbDevice(DeviceCategory.Scanner));
            using (created.Value)
            {
                // The scanner description yields "Ready" in place of the device's "READY".
                Assert.Equal("Ready", (await ReportAsync<DeviceStatusInformationXml>(created.Value, QueryParam.GetStatus)).StatusMessage);
            }

            // Task.Wait would wrap a fault in AggregateException, and IsType checks the exact
            // type, so the NotSupportedException must come from the CreateServiceAsync call itself
            // before any task is returned.
            Assert.IsType<NotSupportedException>(Record.Exception(() => QueryServiceEx.CreateServiceAsync(UsbDevice(DeviceCategory.Inkjet)).Wait()));
        }

        /// <summary>
        /// The vendor ID, product ID and serial match the USB printer line that Devices writes to
        /// the printers file, so the description can be matched to that printer.
        /// </summary>
        internal static DeviceInfo UsbDevice(DeviceCategory category)
        {
            return new DeviceInfo
            {
                Category = category,
                SerialNumber = Devices.Serial,
                ConnectionInfo = new DeviceConnectionInfo { Interface = ConnectionType.Usb, VendorID = Devices.Vid, ProductID = Devices.Pid },
            };
        }
    }
}
