// Stand-in for the outside settings-interface library (namespace Norvirex.DataControl): writing MIB
// values through the device's settings interface. That interface cannot be had here, so the values
// of the JSON request are sent to the device as SNMP Sets (community "internal") instead.
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Norvirex.Common.DeviceControl;
using Norvirex.Connection.Network;

namespace Norvirex.DataControl
{
    /// <summary>
    /// Writes MIB values through a device's settings interface.
    /// </summary>
    public interface IBrPhoenixControl
    {
        /// <summary>
        /// Writes the values of a request {"request":[{"key":"&lt;oid&gt;","int_value":n},...]}.
        /// </summary>
        /// <returns>true when the device took every value</returns>
        Task<bool> ExecuteSetMib(string json);
    }

    /// <summary>
    /// Writes MIB values to the device named in the settings, one SNMP Set per value.
    /// </summary>
    public class BrPhoenixControlImpl : IBrPhoenixControl
    {
        /// <summary>
        /// Wait per try, in milliseconds.
        /// </summary>
        private const int TIMEOUT = 1000;

        /// <summary>
        /// Number of tries per Set.
        /// </summary>
        private const int TRY_COUNT = 3;

        private const string WRITE_COMMUNITY = "internal";

        private readonly IBrSerioControlConfig _config;

        /// <summary>
        /// Creates the writer.
        /// </summary>
        /// <param name="config">connection settings; the node name is the device's IP address</param>
        /// <param name="secure">whether the settings interface is reached over a secured channel
        /// (not used; the stand-in's SNMP path has no such choice)</param>
        public BrPhoenixControlImpl(IBrSerioControlConfig config, bool secure)
        {
            _config = config;
        }

        /// <summary>
        /// Sends each value of the request as its own SNMP Set, in order.
        /// </summary>
        /// <returns>true when every Set succeeded; false when the device cannot be reached or
        /// refused a value</returns>
        public Task<bool> ExecuteSetMib(string json)
        {
            return Task.Run(() => SetAll(json));
        }

        private bool SetAll(string json)
        {
            List<KeyValuePair<BrMIB, BrAsn1Node>> values = new List<KeyValuePair<BrMIB, BrAsn1Node>>();
            foreach (JToken entry in JObject.Parse(json)["request"])
            {
                values.Add(new KeyValuePair<BrMIB, BrAsn1Node>(
                    new BrMIB((string)entry["key"]), new BrAsn1Integer((int)entry["int_value"])));
            }

            using BrNetworkSnmpClient client = new BrNetworkSnmpClient();
            if (!client.Connect(_config.getNodeName()))
            {
                return false;
            }

            bool allTaken = true;
            int requestId = 0;
            foreach (KeyValuePair<BrMIB, BrAsn1Node> value in values)
            {
                BrSnmpRequest request = new BrSnmpRequest(
                    BrAsn1ProtocolDataUnit.Function.Set, requestId++, 1, WRITE_COMMUNITY);
                request.AddVarbind(value.Key, value.Value);
                allTaken &= client.RequestSet(request, TIMEOUT, TRY_COUNT).State == BrSnmpResult.SnmpState.Success;
            }
            return allTaken;
        }
    }
}
