// Printer stand-in: the SNMP agent side, answering Get and Set from the data file's OID values.
using System.Collections.Generic;
using Norvirex.Common.DeviceControl;

namespace Norvirex.StandIn
{
    /// <summary>
    /// Answers SNMPv1/v2c requests from the stand-in's OID values. Get is allowed with community
    /// "public" (or the read-write "internal"); Set only with "internal" and it stores the values.
    /// </summary>
    internal class SnmpResponder
    {
        /// <summary>
        /// Largest reply sent; the library reads replies into a 1024-byte buffer.
        /// </summary>
        private const int MAX_REPLY = 1023;

        private const string READ_COMMUNITY = "public";
        private const string WRITE_COMMUNITY = "internal";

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
            BrAsn1ProtocolDataUnit.Function function = request.GetFunction();
            string community = request.GetCommunity();
            bool isSet = function == BrAsn1ProtocolDataUnit.Function.SetRequest;
            bool allowed = isSet
                ? community == WRITE_COMMUNITY
                : community == READ_COMMUNITY || community == WRITE_COMMUNITY;

            BrSnmpPacket.SnmpPacketError error = BrSnmpPacket.SnmpPacketError.NoError;
            int errorIndex = 0;
            List<KeyValuePair<BrMIB, BrAsn1Node>> answer = varbinds;
            if (!allowed)
            {
                // A real agent drops such a request; the stand-in answers so a caller never waits.
                error = request.GetVersion() == 0
                    ? BrSnmpPacket.SnmpPacketError.GenErr
                    : BrSnmpPacket.SnmpPacketError.NoAccess;
            }
            else if (function == BrAsn1ProtocolDataUnit.Function.GetNext)
            {
                error = BrSnmpPacket.SnmpPacketError.GenErr;
            }
            else
            {
                lock (_lock)
                {
                    errorIndex = varbinds.FindIndex(varbind => !_values.ContainsKey(varbind.Key)) + 1;
                    if (errorIndex > 0)
                    {
                        error = BrSnmpPacket.SnmpPacketError.NoSuchName;
                    }
                    else if (isSet)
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
