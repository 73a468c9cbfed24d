// Stand-in for the outside SNMP packet library (namespace Norvirex.Common.DeviceControl): a request
// handed to BrSnmpClient.
using System.Collections.Generic;

namespace Norvirex.Common.DeviceControl
{
    /// <summary>
    /// One SNMP request (PDU kind, request-id, version, community and varbinds) to send with a
    /// BrSnmpClient.
    /// </summary>
    public class BrSnmpRequest
    {
        private readonly List<KeyValuePair<BrMIB, BrAsn1Node>> _varbinds = new List<KeyValuePair<BrMIB, BrAsn1Node>>();

        /// <summary>
        /// Creates an empty request.
        /// </summary>
        /// <param name="f">PDU kind</param>
        /// <param name="requestId">request-id</param>
        /// <param name="version">message version: 0 = SNMPv1, 1 = SNMPv2c</param>
        /// <param name="community">community string</param>
        public BrSnmpRequest(BrAsn1ProtocolDataUnit.Function f, int requestId, int version, string community)
        {
            Function = f;
            RequestId = requestId;
            Version = version;
            Community = community;
        }

        internal BrAsn1ProtocolDataUnit.Function Function { get; }

        internal int RequestId { get; }

        internal int Version { get; }

        internal string Community { get; }

        /// <summary>
        /// Adds an OID with a NULL value (for a Get).
        /// </summary>
        public void AddVarbind(BrMIB mib)
        {
            AddVarbind(mib, null);
        }

        /// <summary>
        /// Adds an OID with a value (for a Set).
        /// </summary>
        public void AddVarbind(BrMIB mib, BrAsn1Node value)
        {
            _varbinds.Add(new KeyValuePair<BrMIB, BrAsn1Node>(mib, value));
        }

        /// <summary>
        /// The request as a packet.
        /// </summary>
        internal BrSnmpPacket CreatePacket()
        {
            return new BrSnmpPacket(Function, RequestId, _varbinds, Version, Community);
        }
    }
}
