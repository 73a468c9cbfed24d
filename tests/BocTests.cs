using System;
using System.Linq;
using Norvirex.AppDevKit.Common;
using Norvirex.AppDevKit.Query2.Communication.Network.Snmp.MIB;
using Norvirex.Common.DeviceControl;
using Rendatix.AppDevKit.Query2.LibraryInterface;
using Xunit;

namespace Query2.Tests
{
    /// <summary>
    /// Usage-log reporting, read and switched over SNMP and through the settings interface.
    /// </summary>
    [Collection("devices")]
    public class BocTests
    {
        [Fact]
        public void UsageLogIsReadAndSwitchedOnAndOffOnNetworkDevicesOnly()
        {
            var network = new DeviceInfo { ConnectionInfo = { Interface = ConnectionType.TCPIP, IPAddress = Devices.Full } };
            var owdr = new DeviceInfo { ConnectionInfo = { Interface = ConnectionType.TCPIP, IPAddress = Devices.Full } };
            owdr.SupportedFunctions.Add(SupportFunction.OWDR);
            try
            {
                Assert.Equal(Expected(0, 0), Status(network));
                foreach (var device in new[] { network, owdr })
                {
                    Assert.True(QueryBOCService.SetBocLogStatus(device, true));
                    // Read through network, not device, so the OWDR pass is checked by the same
                    // SNMP view.
                    Assert.Equal(Expected(1, 1), Status(network));
                    // Turning logging off leaves the client switch as it is.
                    Assert.True(QueryBOCService.SetBocLogStatus(device, false));
                    // On the second pass the client switch is already 1 from the first, and
                    // Expected(1, 1) still holds.
                    Assert.Equal(Expected(0, 1), Status(network));
                }
            }
            finally
            {
                SetClientSwitchOff();
            }

            // The basic model switches logging but refuses the operation-log switch.
            var basic = new DeviceInfo { ConnectionInfo = { Interface = ConnectionType.TCPIP, IPAddress = Devices.Basic } };
            Assert.False(QueryBOCService.SetBocLogStatus(basic, true));

            var usb = new DeviceInfo { ConnectionInfo = { Interface = ConnectionType.Usb, VendorID = Devices.Vid, ProductID = Devices.Pid } };
            // xUnit's Assert.Throws<Exception> passes only for exactly System.Exception, not a
            // derived type.
            Assert.Throws<Exception>(() => QueryBOCService.GetBocLogStatus(usb));
            Assert.Throws<Exception>(() => QueryBOCService.SetBocLogStatus(usb, true));
        }

        private static string[] Status(DeviceInfo device)
        {
            return QueryBOCService.GetBocLogStatus(device).Select(entry => $"{entry.Item1.OidType}={entry.Item2}").ToArray();
        }

        private static string[] Expected(int logging, int client)
        {
            // E.g. Expected(0, 1) gives OID_BOCEnable=0, OID_BOCOPEEnable=0 and
            // OID_BrMySoraClientEnable=1 after OID_BOCSupport=1.
            return new[] { "OID_BOCSupport=1", $"OID_BOCEnable={logging}", $"OID_BOCOPEEnable={logging}", $"OID_BrMySoraClientEnable={client}" };
        }

        /// <summary>
        /// Puts the stand-in's client switch back to off, as the data file has it.
        /// </summary>
        private static void SetClientSwitchOff()
        {
            using var client = new BrNetworkSnmpClient();
            client.Connect(Devices.Full);
            var request = new BrSnmpRequest(BrAsn1ProtocolDataUnit.Function.Set, 1, 1, "internal");
            // Written directly, since SetBocLogStatus(false) leaves this switch on.
            request.AddVarbind(new BrOIDs.OID_BrMySoraClientEnable().Mib, new BrAsn1Integer(0));
            client.RequestSet(request, 1000, 2);
        }
    }
}
