/*
 * Checks four device-facing rules against the shared Devices fixture and two in-memory fakes. It
 * covers which status text a USB printer ends up with, that a service saved as an XML string and
 * restored keeps its culture, that a diagnosis stops on a bad supply page and uses a supply
 * command it is given, and that device status text is decoded from raw bytes. The USB test
 * repoints a process-wide environment variable and restores it afterwards, which works because
 * xUnit runs the tests of one collection one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.BrSupplyPJL;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.Common;
using Norvirex.AppDevKit.Query2.Communication.Command.PJLCommand.DiagnosisPJL;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Common;
using Norvirex.AppDevKit.Query2.Communication.Common.Parser.Status.BrDevStatusParser;
using Norvirex.AppDevKit.Query2.Communication.USB.Connection.IF;
using Norvirex.AppDevKit.Query2.LibraryInterface;
using Norvirex.AppDevKit.Query2.LibraryInterface.QueryXML;
using Norvirex.AppDevKit.Query2.LibraryInterface.Real;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// The rules the device classes rest on: which status command a device gets, what a saved
    /// service keeps, and how device replies are read.
    /// </summary>
    [Collection("devices")]
    public class DeviceRuleTests
    {
        /// <summary>
        /// The USB link is pointed at the basic model, which sends no status text, so "Ready" comes
        /// from the local message table; the full model would give "READY".
        /// </summary>
        [Fact]
        public async Task UsbPrinterAnsweringQuestionMarkToDeviceStatusGetsTheLocalMessage()
        {
            var previousAddress = Environment.GetEnvironmentVariable("QUERY2_USB_DEVICE_ADDRESS");
            // Devices sets this variable to the full model, so the old value is put back in
            // finally for the tests that follow.
            Environment.SetEnvironmentVariable("QUERY2_USB_DEVICE_ADDRESS", Devices.Basic);
            try
            {
                var created = await QueryServiceEx.CreateServiceForUsbDeviceAsync(Devices.UsbPrinter);
                using var service = created.Value;
                var status = await QueryServiceExTests.ReportAsync<DeviceStatusInformationXml>(service, QueryParam.GetStatus);
                Assert.Equal(("10001", "Ready"), (status.StatusCode, status.StatusMessage));
            }
            finally
            {
                Environment.SetEnvironmentVariable("QUERY2_USB_DEVICE_ADDRESS", previousAddress);
            }
        }

        [Fact]
        public async Task ServiceSavedAsXmlWithLocalMessagesIsRestoredInItsCulture()
        {
            var created = await QueryServiceEx.CreateServiceAsync(Devices.Basic, new CultureInfo("ja-JP"));
            using var service = created.Value;
            var saved = SerializableObject.SerializeToXmlString(service.GetQueryCapabilities().GetSerializableObject());
            // The capabilities go through an XML string and back instead of being handed over as
            // an object, so the culture must survive serialization.
            var capabilities = new QueryCapabilities { SerializedData = SerializableObject.DeserializeFrom<QuerySerializableObject>(saved) };
            using var restored = QueryServiceEx.RestoreService(capabilities);
            var status = await QueryServiceExTests.ReportAsync<DeviceStatusInformationXml>(restored, QueryParam.GetStatus);
            // The basic model sends no status text, so this Japanese message can only come from
            // the restored culture.
            Assert.Equal("印刷できます", status.StatusMessage);
        }

        [Fact]
        public async Task SupplyPageWithAnotherStatusStopsTheDiagnosis()
        {
            // Keys must match the sent command text exactly; any other command makes the indexer
            // throw.
            var device = new RepliesByCommand
            {
                ["@PJL INFO BRSUPPLY"] = "@PJL INFO BRSUPPLY\r\nSTATUS=BUSY\r\n\f",
                ["@PJL INFO BRFIRMWARE"] = "@PJL INFO BRFIRMWARE\r\nMODEL=\"QX-100\"\r\nSERIAL=\"E1\"\r\nSPEC=\"0001\"\r\n\f",
            };
            // STATUS=BUSY is neither DATACNT nor DATAEND, so the supply page reads as an error and
            // the diagnosis fails with a parse exception.
            await Assert.ThrowsAsync<CommandResponceParseException>(() => new DiagnosisPJLCommand().QueryAsync(device));
            // A supply command handed in is the one asked.
            await Assert.ThrowsAsync<TimeoutException>(() => new DiagnosisPJLCommand(null, new TimedOutSupplyCommand()).QueryAsync(device));
        }

        [Fact]
        public void DeviceStatusTextIsDecodedInTheDevicesCharacterSet()
        {
            var text = "@PJL INFO BRDEVSTATUS\r\nCODE=10001\r\nDEVICESTATUS=2\r\nCHARASET=17\r\nDISPLAY=\"";
            // The four bytes after DISPLAY=" are not ASCII, so the text argument carries them as
            // '?' characters; the expected message can only come from decoding the raw bytes in
            // character set 17.
            var raw = Encoding.ASCII.GetBytes(text).Concat(new byte[] { 0x88, 0xf3, 0x8d, 0xfc }).Concat(Encoding.ASCII.GetBytes("\"\r\n")).ToArray();
            Assert.Equal("印刷", new BrDevStatusParser().Parse(Encoding.ASCII.GetString(raw), raw).StatusMessage);
            // A character set the library does not know is read as UTF-8.
            var unknown = "@PJL INFO BRDEVSTATUS\r\nCODE=10001\r\nDEVICESTATUS=2\r\nCHARASET=3\r\nDISPLAY=\"READY\"\r\n";
            Assert.Equal("READY", new BrDevStatusParser().Parse(unknown, Encoding.ASCII.GetBytes(unknown)).StatusMessage);
        }

        /// <summary>
        /// Throws on every call, so a TimeoutException in place of the parse error shows that the
        /// diagnosis used this command and not one of its own.
        /// </summary>
        private class TimedOutSupplyCommand : IBrAllSupplyPJLCommand
        {
            public Task<BrAllSupplyPJLCommandResponse> QueryAsync(ICommunicationByPJL communication, CancellationToken? token = null)
            {
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// A PJL link that answers each command with a fixed reply.
        /// </summary>
        private class RepliesByCommand : Dictionary<string, string>, ICommunicationByPJL
        {
            /// <summary>
            /// Replies are returned at once, so nothing here ever waits for this second.
            /// </summary>
            public TimeSpan CommunicationTimeout => TimeSpan.FromSeconds(1);

            public Task<BrCommunicationReceiveResult> QueryAsync(PJLCommandBaseString pjlBaseString, CancellationToken? token = null)
            {
                // Throws KeyNotFoundException for a command with no reply set.
                var reply = this[pjlBaseString.SendPJLCommanString];
                // The reply is passed both as text and as its ASCII bytes, with a NoError result.
                return Task.FromResult(new BrCommunicationReceiveResult(BrCommunicationResult.NoError, reply, Encoding.ASCII.GetBytes(reply)));
            }

            public void Dispose()
            {
            }
        }
    }
}
