// Printer stand-in: the SNMP agent side, answering Get and Set from the data file's OID values.
using System.Collections.Generic;
using Norvirex.Common.DeviceControl;

namespace Norvirex.StandIn
{
    /// <summary>
    /// Answers SNMPv1/v2c Get and Set requests from the stand-in's OID values, whatever their
    /// community; Set stores the values.
    /// </summary>
    internal class SnmpResponder
    {
        /// <summary>
        /// Largest reply sent; the library reads replies into a 1024-byte buffer.
        /// </summary>
        private const int MAX_REPLY = 1023;

        private readonly Dictionary<BrMIB, BrAsn1Node> _values;
        private readonly object _lock = new object();

        internal SnmpResponder(Dictionary<BrMIB, BrAsn1Node> values)
        {
            _values = values;
        }

        /// <summary>
        /// The Response to a request datagram, or null when the datagram is not an SNMP request
        /// (then there is no request-id to answer to).
        /// </summary>
        internal byte[] Answer(byte[] datagram)
        {
            BrSnmpPacket request = new BrSnmpPacket(datagram);
            if (!request.IsRequestPacket())
            {
                return null;
            }

            List<KeyValuePair<BrMIB, BrAsn1Node>> varbinds = request.GetResults();
            BrSnmpPacket.SnmpPacketError error = BrSnmpPacket.SnmpPacketError.NoError;
            List<KeyValuePair<BrMIB, BrAsn1Node>> answer = varbinds;
            int errorIndex;
            lock (_lock)
            {
                errorIndex = varbinds.FindIndex(varbind => !_values.ContainsKey(varbind.Key)) + 1;
                if (errorIndex > 0)
                {
                    error = BrSnmpPacket.SnmpPacketError.NoSuchName;
                }
                else if (request.GetFunction() == BrAsn1ProtocolDataUnit.Function.SetRequest)
                {
                    foreach (KeyValuePair<BrMIB, BrAsn1Node> varbind in varbinds)
                    {
                        _values[varbind.Key] = varbind.Value;
                    }
                }
                else
                {
                    answer = varbinds.ConvertAll(
                        varbind => new KeyValuePair<BrMIB, BrAsn1Node>(varbind.Key, _values[varbind.Key]));
                }
            }

            byte[] reply = CreateResponse(request, answer, error, errorIndex);
            if (reply.Length > MAX_REPLY)
            {
                reply = CreateResponse(request, new List<KeyValuePair<BrMIB, BrAsn1Node>>(),
                    BrSnmpPacket.SnmpPacketError.TooBig, 0);
            }
            return reply;
        }

        private static byte[] CreateResponse(BrSnmpPacket request, List<KeyValuePair<BrMIB, BrAsn1Node>> varbinds,
            BrSnmpPacket.SnmpPacketError error, int errorIndex)
        {
            return new BrSnmpPacket(BrAsn1ProtocolDataUnit.Function.Response, request.GetRequestId(), varbinds,
                request.GetVersion(), request.GetCommunity(), error, errorIndex).ReadPacket();
        }
    }
}
