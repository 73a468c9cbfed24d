// Stand-in for the outside MIB-over-HTTP client (Norvirex.Common.DeviceControl.MibViaHttpClient) that
// reads MIB values from a device behind the HTTP-over-USB bridge. Neither the bridge nor a USB device
// can be had here: the "device URL" that the bridge stand-in hands out is the address of the printer
// stand-in, and the values are read from it over SNMP. They come back in the bridge's text form:
// integers as decimal text, octet strings as hex text, null for a MIB the device does not have.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// Reads MIB values of a device through the bridge.
    /// </summary>
    public static class MibViaHttpClient
    {
        private const int TimeoutMilliseconds = 1000;
        private const int TryCount = 2;

        /// <summary>
        /// Reads each MIB in turn and returns them in request order. The status is OK when the
        /// device answered, GatewayTimeout when it did not.
        /// </summary>
        /// <param name="host">The device's host, without the scheme.</param>
        /// <param name="mibs">The MIBs to read.</param>
        /// <param name="separator">Separator of the MIB list in the bridge request; not needed here.</param>
        public static Task<(IEnumerable<(BrMIB mib, string hexString)>, HttpStatusCode)> GetMibsAsync(string host, List<BrMIB> mibs, char separator = ';')
        {
            return Task.Run(() =>
            {
                var results = new List<(BrMIB mib, string hexString)>();
                using (var client = new BrNetworkSnmpClient())
                {
                    if (!client.Connect(host.Split(':')[0]))
                    {
                        return ((IEnumerable<(BrMIB mib, string hexString)>)results, HttpStatusCode.BadGateway);
                    }
                    foreach (var (mib, requestId) in mibs.Select((m, i) => (m, i)))
                    {
                        // Each request has its own id, so a late reply to an earlier try is not
                        // taken for this one.
                        var request = new BrSnmpRequest(BrAsn1ProtocolDataUnit.Function.Get, requestId, 1, "public");
                        request.AddVarbind(mib);
                        var result = client.RequestGet(request, TimeoutMilliseconds, TryCount);
                        if (result.State == BrSnmpResult.SnmpState.NoResponse)
                        {
                            return (results, HttpStatusCode.GatewayTimeout);
                        }
                        var value = result.State == BrSnmpResult.SnmpState.Success ? result.Results.FirstOrDefault().Value : null;
                        results.Add((mib, ToText(value)));
                    }
                }
                return (results, HttpStatusCode.OK);
            });
        }

        private static string ToText(BrAsn1Node value)
        {
            if (value is BrAsn1Integer integer)
            {
                return integer.GetValue().ToString(CultureInfo.InvariantCulture);
            }
            if (value is BrAsn1OctetString octets)
            {
                return string.Concat(octets.GetValue().Select(b => b.ToString("x2")));
            }
            return null;
        }
    }
}
