/*
 * Feeds fixed reply texts straight into the parsers and builds XML and messages in memory, so no
 * device is needed and the class stays outside the "devices" collection. It covers the firmware,
 * supply-page, function-capability and maintenance parsers and the round trip of a status through
 * XML. It also checks the fallback order of the local message table and how PortGetter sorts a
 * Windows port name into USB, network or other.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Norvirex.AppDevKit.Query2.BRDevKitQueryCommonDataLib.CommonData;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrInfoMaintenance;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.BrSupply;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Firmversion;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.FunctionCapability;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.SubscInfo;
using Norvirex.AppDevKit.Query2.Device.DeviceInfo.Supply;
using Norvirex.AppDevKit.Query2.Device.StatusInfo;
using Norvirex.AppDevKit.Query2.ETC.OS.Win.Port;
using Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML;
using Norvirex.AppDevKit.Query2.StatusMessageResourceLib.StatusMessage;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// The rules that need no device: the parsers of device replies, the XML
    /// writers, the message table and the port names.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void FirmwareReplyNeedsModelSerialAndSpecAndPairsIdsWithVersions()
        {
            // Each FIRMID is paired with the FIRMVER that follows it, in reply order.
            var info = new FirmwareVersionParser().Parse("@PJL INFO BRFIRMWARE\r\nMODEL=\"QX-100\"\r\nSERIAL=\"E1\"\r\nSPEC=\"0001\"\r\nFIRMID=\"MAIN\"\r\nFIRMVER=\"Z1.23\"\r\nFIRMID=\"SUB1\"\r\nFIRMVER=\"1.05\"\r\n");
            Assert.Equal(new[] { "MAIN=Z1.23", "SUB1=1.05" }, info.FirmVersions.Select(f => f.FirmID + "=" + f.Version));
            // Without SERIAL the reply is rejected with a parse exception, even though MODEL and
            // SPEC are present.
            Assert.Throws<CommandResponceParseException>(() => new FirmwareVersionParser().Parse("@PJL INFO BRFIRMWARE\r\nMODEL=\"QX-100\"\r\nSPEC=\"0001\"\r\n"));
        }

        [Fact]
        public void SupplyPageStatusOtherThanDataCountOrEndIsAnError()
        {
            var parser = new BrSupplyPJLCommandResponseParser();
            Assert.Equal(SupplyPJLResponseStatus.DataCnt, parser.Parse("@PJL INFO BRSUPPLY\r\nSTATUS=DATACNT\r\nTONER=50\r\n").Status);
            // Key and value are matched regardless of case, so "status=dataend" still reads as
            // DataEnd.
            Assert.Equal(SupplyPJLResponseStatus.DataEnd, parser.Parse("@PJL INFO BRSUPPLY\r\nstatus=dataend\r\n").Status);
            // Any other status value, such as BUSY, maps to Error instead of throwing.
            Assert.Equal(SupplyPJLResponseStatus.Error, parser.Parse("@PJL INFO BRSUPPLY\r\nSTATUS=BUSY\r\n").Status);
        }

        [Fact]
        public void FunctionCapabilityCountsOnlyTheValueOne()
        {
            // PAGECNTFUNC=0 is left out because only keys set to 1 count, and SUPPLYTYPE is
            // reported as SupplyMethodType. Sorting makes the check independent of the parser's
            // order.
            var capabilities = new DeviceFunctionCapabilitiesParser().Parse("@PJL INFO FUNCCAPABILITY\r\nTIMESYNC=1\r\nPAGECNTFUNC=0\r\nSUPPLYTYPE=1\r\n");
            Assert.Equal(new[] { DeviceFunctionCapability.TimeSync, DeviceFunctionCapability.SupplyMethodType }, capabilities.OrderBy(c => c));
        }

        [Fact]
        public void MaintenanceBlocksGiveEachTonersStateAndLevelInTheDevicesOrder()
        {
            // The list passed in names the supplies and the order they are expected back in:
            // black, then cyan.
            var order = new List<SuppliesBaseInformation>
            {
                new SuppliesBaseInformation(SuppliesType.Ink_Toner, SuppliesDetailedType.BlackInkToner, SuppliesMethodType.Cartridge, null),
                new SuppliesBaseInformation(SuppliesType.Ink_Toner, SuppliesDetailedType.CyanInkToner, SuppliesMethodType.Cartridge, null),
            };
            // The entries run over two DATA lines, and OfType keeps only the ink and toner
            // statuses from what the parser returns.
            var supplies = new BrInfoMaintenanceParser().Parse(order, false, "@PJL INFO BRMAINTENANCE\r\nDATA=31,01,01,01,32,01,01,02,81,01,01,50\r\nDATA=82,01,01,0C,FF\r\n")
                .OfType<InkTonnerSupplyStatus>().ToList();
            Assert.Equal(new[] { "Black Ready 80", "Cyan NearEmpty 12" }, supplies.Select(s => $"{s.Color} {s.StatusType} {s.CurrentNum}"));
        }

        [Fact]
        public void StatusXmlCarriesCodeMessageAndTypeAndReadsBack()
        {
            var xml = new StatusInformation(10001, "Ready", StatusType.Ready).ToXMLString();
            var read = xml.Deserialize<DeviceStatusInformationXml>();
            // Ready is written with ID "1", and the numeric code reads back as the string "10001".
            Assert.Equal(("10001", "Ready", "1", "Ready"), (read.StatusCode, read.StatusMessage, read.StatusType.ID, read.StatusType.String));
            Assert.Equal(("3", "Error"), (StatusType.Error.ToXML().ID, StatusType.Error.ToXML().String));
        }

        [Fact]
        public void LocalMessageFallsBackToEnglishAndToTheUnknownStatusText()
        {
            // There is no French text for 10001, so the English one is given.
            Assert.Equal("Ready", new LocalStatusMessage(DeviceType.PrintLedDevice, new CultureInfo("fr-FR")).GetMessage(10001));
            Assert.Equal("オフライン", new LocalStatusMessage(DeviceType.All, new CultureInfo("ja-JP")).GetMessage(StatusInformation.OFFLINE_StatusCode));
            // A code missing from the table gives the generic text, here under the invariant
            // culture.
            Assert.Equal("Unknown status", new LocalStatusMessage(DeviceType.DocumentScanner, CultureInfo.InvariantCulture).GetMessage(12345));
        }

        [Fact]
        public void PortNameGivesUsbNetworkWithItsDestinationOrOtherPort()
        {
            Assert.IsType<USBPort>(PortGetter.Get("USB_VID_04F9&PID_0042&SN_E1"));
            // The "IP_" prefix is removed to give the destination, and a bare host name is treated
            // as a network port too.
            Assert.Equal("192.0.2.7", Assert.IsType<NetworkPort>(PortGetter.Get("IP_192.0.2.7")).Destination);
            Assert.Equal("printer-3.example", Assert.IsType<NetworkPort>(PortGetter.Get("printer-3.example")).Destination);
            // A name that is neither USB nor network, such as a parallel port, gives the ETC type.
            Assert.Equal(PortType.ETC, PortGetter.Get("LPT1:").Type);
        }
    }
}
